using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One Car per player prefab, in prefab order, so a car's ID is its prefab index.
/// </summary>
public class CarManager
{
    public static CarManager Instance;

    public List<Car> cars = new List<Car>();
    public Car currentCar;
    // The colour being previewed in the garage; CarsView keeps it in step with currentCar.
    public Color currentColor;

    public CarManager(PlayShare[] prefabs)
    {
        Instance = this;

        // White leaves the body texture untinted; it becomes each car's initial colour.
        for (int i = 0; i < prefabs.Length; i++)
        {
            cars.Add(new Car(i, Color.white));
        }
        // The first car is always unlocked when this is built.
        if (cars[0].Locked)
        {
            cars[0].Locked = false;
        }
        // Starts on the last unlocked car in list order, as MapManager does with maps.
        for (int i = 0; i < cars.Count; i++)
        {
            if (!cars[i].Locked)
            {
                currentCar = cars[i];
            }
        }
        currentColor = currentCar.color;
    }

    public Car GetNextCar()
    {
        currentCar = cars[(cars.IndexOf(currentCar) + 1) % cars.Count];
        return currentCar;
    }

    public Car GetPreCar()
    {
        currentCar = cars[(cars.IndexOf(currentCar) + cars.Count - 1) % cars.Count];
        return currentCar;
    }

    public void UnLockedAllCar()
    {
        for (int i = 0; i < cars.Count; i++)
        {
            cars[i].Locked = false;
        }
    }

    public void UnLockedOneCar(int carId)
    {
        cars[carId].Locked = false;
    }

    /// <summary>
    /// Unlocked cars rated cl or higher (CarLevel is declared lowest to highest).
    /// </summary>
    public int GetCarNumByCarlevel(CarLevel cl)
    {
        int count = 0;
        for (int i = 0; i < cars.Count; i++)
        {
            if (!cars[i].Locked && cars[i].carRate >= cl)
            {
                count++;
            }
        }
        return count;
    }
}
