/*
 * Holds per-car data for the garage and for races. AiCar is a plain record of an opponent's name,
 * level, top speed and acceleration. Car combines table data from GameDataGet with player progress
 * kept in PreviewLabs.PlayerPrefs, under keys made of a constant prefix plus the car id. The
 * constructor reads lock state, the four upgrade levels, colour and the colour-lock flags once,
 * and each setter writes its new value straight back to storage. Current and next stats and prices
 * are looked up in the tables on every read, using the stored level and level + 1.
 */
using UnityEngine;

public class AiCar {
    public string carname;
    public CarLevel cl;
    public float maxspeed;
    public float acc;

    public AiCar(string carname, CarLevel cl, float maxspeed, float acc)
    {
        this.carname = carname;
        this.acc = acc;
        this.cl = cl;
        this.maxspeed = maxspeed;
    }
}

public class Car {
	public const string STR_CARACTIVE = "C.active";
	public  const string INT_SPEEDLEVEL= "INT_SPEEDLEVEL" ;
	public const string INT_BRAKELEVEL= "INT_BRAKELEVEL" ;
	public const string INT_FUELLEVEL= "INT_FUELLEVEL" ;
	public const string INT_ACCLEVEL = "INT_ACCLEVEL";
	public const string STR_COLOR="STR_COLOR";	
	/// <summary>
	/// Ten colour-lock flags filled in the constructor. Their storage keys use only the colour
	/// index, not the car id, so every Car reads and writes the same ten entries.
	/// </summary>
	public  bool[] colorLockeds = new bool[10];
	public const string STR_COLORLOCKED="STR_COLORLODKED";	
	public const string STR_FIRST_SET_COLOR="STR_FRIST_SET_COLOR";
	public const string STR_INIT_COLOR="STR_INIT_COLOR";


    public Color initColor;
	int id;
    public CarLevel carRate;
	int maxLevel;
	bool locked;
	int fuelLevel;
	int  speedLevel;
	int brakeLevel;
    int accLevel;
    bool firstColorSaved;
    public Color color;

    public string carname;
    bool coinsOrDia;
    public int price;
    public Car(int id, Color defaultColor)
    {

		this.id = id;
        carname = GameContext.gameContext.prefabs[id].name;
		// The highest upgrade level is the number of table entries for this car minus one. For
		// example, five entries give levels 0 to 4, and the *Max properties turn true at 4.
		maxLevel = GameDataGet.Instance.GetCarInfos (id).Count - 1;
		carRate = GameDataGet.Instance.GetCarInfoRate (id);
		// The cost record is fetched twice, once for the currency kind and once for the price.
		coinsOrDia = GameDataGet.Instance.GetCarInfoCoinOrDiaAndPrice(id).isCoins;
		price = GameDataGet.Instance.GetCarInfoCoinOrDiaAndPrice(id).price;
		// The stored flag defaults to true when absent, so a car counts as locked until Locked is
		// set to false.
		locked = PreviewLabs.PlayerPrefs.GetBool (STR_CARACTIVE + id, true);

		// Upgrade levels default to 0 for a car that was never upgraded.
		speedLevel = PreviewLabs.PlayerPrefs.GetInt (INT_SPEEDLEVEL + id, 0);
		 brakeLevel = PreviewLabs.PlayerPrefs.GetInt (INT_BRAKELEVEL + id, 0);
		 fuelLevel = PreviewLabs.PlayerPrefs.GetInt (INT_FUELLEVEL+id, 0);
        accLevel = PreviewLabs.PlayerPrefs.GetInt(INT_ACCLEVEL+id,0);
        // Falls back to defaultColor when no colour has been saved for this id.
        color = PreviewLabs.PlayerPrefs.GetColor(STR_COLOR + id,defaultColor);
        // The colour passed on first construction is stored once as the initial colour. Later
        // constructions keep that value even when defaultColor differs.
        firstColorSaved = PreviewLabs.PlayerPrefs.GetBool(STR_FIRST_SET_COLOR + id, false);
        if (!firstColorSaved)
        {
         
            PreviewLabs.PlayerPrefs.SetColor(STR_INIT_COLOR + id, defaultColor);
            PreviewLabs.PlayerPrefs.SetBool(STR_FIRST_SET_COLOR+id,true);
        }
        // Read back from storage rather than taken from defaultColor, so it holds the value saved
        // on the first construction.
        initColor = PreviewLabs.PlayerPrefs.GetColor(STR_INIT_COLOR + id, defaultColor);
        for (int i = 0; i < colorLockeds.Length; i++)
        {
            colorLockeds[i] = PreviewLabs.PlayerPrefs.GetBool(STR_COLORLOCKED + i, true);
        }
        
    }

	public int ID{
		get{
			return id;
						}
	}

	public bool Locked{
		get{
			return locked;
						}
		set{
			locked=value;
				PreviewLabs.PlayerPrefs.SetBool(STR_CARACTIVE+id,value);
				// Locked is the only setter in this class that calls Flush; the level setters and
				// UnColorLocked only call Set.
				PreviewLabs.PlayerPrefs.Flush();
				}
		}

	public int SpeedLevel{
		get{return speedLevel;}
		set{speedLevel=value;
			PreviewLabs.PlayerPrefs.SetInt(INT_SPEEDLEVEL+id,value);}
	}

	public int BrakeLevel{
		get{return brakeLevel;}
		set{brakeLevel=value;
			PreviewLabs.PlayerPrefs.SetInt(INT_BRAKELEVEL+id,value);
						}
		}

	public int FuelLevel{
		get{return fuelLevel;}
		set{fuelLevel=value;
			PreviewLabs.PlayerPrefs.SetInt(INT_FUELLEVEL+id,value);}
	}

	public int AccLevel{
		get{return accLevel;}
		set{accLevel=value;
			PreviewLabs.PlayerPrefs.SetInt(INT_ACCLEVEL+id,value);}
	}

	/// <summary>
	/// Uses &gt;= so a stored level above maxLevel also counts as maxed.
	/// </summary>
	public bool SpeedMax{
				get { return speedLevel >= maxLevel; }
	}

	public bool FuelMax{
		get { return fuelLevel >= maxLevel; }
	}

	public bool BrakeMax{
		get { return brakeLevel >= maxLevel; }
	}

	public bool AccMax{
		get { return accLevel >= maxLevel; }
	}

	/// <summary>
	/// The next upgrade's price and currency come from the table entry at speedLevel + 1. When
	/// SpeedMax is true, that index lies beyond maxLevel.
	/// </summary>
	public int NextSpeedPrice{
		get { return GameDataGet.Instance.GetCarInfoSpeed(id,speedLevel+1).price; }
	}

	public bool NextSpeedCoinOrDiamond{
		get { return GameDataGet.Instance.GetCarInfoSpeed(id,speedLevel + 1).isCoins; }
	}

    public int NextBrakePrice
    {
        get { return GameDataGet.Instance.GetCarInfoBrake(id, brakeLevel + 1).price; }
    }

	public bool NextBrakeCoinsOrDiamond{
		get { return GameDataGet.Instance.GetCarInfoBrake(id, brakeLevel + 1).isCoins; }
	}

	/// <summary>
	/// Fuel upgrades are read from the Nos table, using fuelLevel as the index.
	/// </summary>
	public int NextFuelPrice{
		get { return GameDataGet.Instance.GetCarInfoNos(id, fuelLevel + 1).price; }
	}

	public bool NextFuelCoinsOrDiamond{
		get { return GameDataGet.Instance.GetCarInfoNos(id, fuelLevel + 1).isCoins; }
	}

	public int NextAccPrice{
		get { return GameDataGet.Instance.GetCarInfoAcc(id, accLevel + 1).price; }
	}

	public bool NextAccCoinsOrDiamond{
		get { return GameDataGet.Instance.GetCarInfoAcc(id, accLevel + 1).isCoins; }
	}

	/// <summary>
	/// Current* values use the stored level itself, so they cover levels 0 up to maxLevel.
	/// </summary>
	public float CurrentMaxSpeed{
		get { return GameDataGet.Instance.GetCarInfoSpeed(id,speedLevel).theValue;}
	}

    public float NextMaxSpeed
    {
        get { return GameDataGet.Instance.GetCarInfoSpeed(id, speedLevel + 1).theValue; }   
    }

	public float CurrentBrake{
		get { return GameDataGet.Instance.GetCarInfoBrake(id,brakeLevel).theValue;}
	}

	public float NextBrake{
		get { return GameDataGet.Instance.GetCarInfoBrake(id, brakeLevel + 1).theValue; }
	}

	public float CurrentFuel{
		get { return GameDataGet.Instance.GetCarInfoNos(id, fuelLevel).theValue; }
	}

	public float NextFuel{
		get { return GameDataGet.Instance.GetCarInfoNos(id, fuelLevel + 1).theValue; }
	}

	public float CurrentAcc{
		get { return GameDataGet.Instance.GetCarInfoAcc(id, accLevel).theValue; }
	}

	public float NextAcc{
		get { return GameDataGet.Instance.GetCarInfoAcc(id, accLevel + 1).theValue; }
	}

	/// <summary>
	/// Currency kind for buying the car, cached at construction.
	/// </summary>
	public bool CoinsOrDia{
		get {
			return coinsOrDia;
				}
	}

	public int MaxLevel{
		get { return maxLevel; }
	}

	/// <summary>
	/// Clears flag i in memory and in storage. The index must be 0 to 9 or the array access throws.
	/// Because the key has no car id, every Car built afterwards also reads flag i as unlocked.
	/// </summary>
	public void UnColorLocked(int i) {
		colorLockeds[i]  = false;
		PreviewLabs.PlayerPrefs.SetBool (STR_COLORLOCKED + i,false);
	}
}
