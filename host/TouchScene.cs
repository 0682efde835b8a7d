// The Garage's 3D tap, as the scene file would hold it. TouchMap sits beside DragCamera on the car
// screen's drag surface and looks through the garage camera: a drag turns the camera, a short tap
// picks what the finger points at. The car stand carries a box collider the size of a car and a
// MyButton, the 3D object a tap reaches (nothing in the code registers its click).
using UnityEngine;

public static class TouchScene
{
    public static void Build()
    {
        CarsView cars = Object.FindObjectOfType<CarsView>();
        cars.dragCamera.gameObject.AddComponent<TouchMap>().MainCamera = cars.ccr.GetComponentInChildren<Camera>();
        BoxCollider stand = cars.CarPos.gameObject.AddComponent<BoxCollider>();
        stand.center = new Vector3(0, 0.75f, 0);
        stand.size = new Vector3(2, 1.5f, 4.5f);
        cars.CarPos.gameObject.AddComponent<MyButton>();
    }
}
