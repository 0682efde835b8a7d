/*
 * Represents one level. The constructor copies the level's table row from GameDataGet, builds an
 * AiCar for each listed opponent id, and loads lock state, stars and best time from
 * PreviewLabs.PlayerPrefs under keys made of a prefix plus the map id. Locked, StarNum and
 * BestTime write changes back to storage, and StarNum and BestTime only replace a stored result
 * with a better one.
 */
using UnityEngine;

public class Map {
	public const string STR_MAPLOCKED = "STR_MAPLOCKED";
	public  const string STR_STAR="STR_STAR";
    public const string STR_BESTTIME = "STR_BESTTIME";
    int id;
    bool locked;
    public bool isexam;
    public bool played;

    public string level_name;
    public string scene_name;
    public int episodeid;
    public int lap;
    public int sceneId;
    public int levelindex;
    public float passtimer;

    public int aiAcc;

    public int advice_car;
    public int first_price;
    public int record;
    public int[] award;

    public bool level_unlock_price_type;
    public int level_unlock_price;

    public string des;

    public GameMode gameMode;

    private float bestTime;
    private int starNum;

    public AiCar[] aiCars;

    public Map(int id)
    {
        this.id = id;
        MapData md = GameDataGet.Instance.GetMapdata(id);
        locked = PreviewLabs.PlayerPrefs.GetBool(STR_MAPLOCKED + id, true);
        starNum = PreviewLabs.PlayerPrefs.GetInt(STR_STAR + id, 0);
        // A best time of 0 means no finished run, so played is derived from it.
        bestTime = PreviewLabs.PlayerPrefs.GetFloat(STR_BESTTIME + id, 0);
        if (bestTime != 0) {
            played = true;
        }
        else
        {
            played = false;
        }
        isexam = md.isexam;
        episodeid = md.episodeid;
        sceneId = md.sceneid;
        level_name = md.level_name;
        scene_name = md.scene_name;
        record = md.record;
        gameMode =(GameMode)md.mode ;
        passtimer = md.passtimer;
        levelindex = md.levelindex;
        lap = md.lap;

        des = md.desc;
        advice_car = md.advice_car;
        first_price = md.first_price;
        award = md.price;
        
        level_unlock_price_type = md.level_unlock_price_type;
        level_unlock_price = md.level_unlock_price;

        // One AiCar per aicount entry, so md.aiids needs at least aicount ids.
        aiCars = new AiCar[md.aicount];

        for (int i = 0; i < aiCars.Length; i++)
        {
            AiCarData aicd = GameDataGet.Instance.GetAiCarData(md.aiids[i]);
            aiCars[i] = new AiCar(aicd.carname, aicd.cl, aicd.maxspeed, aicd.acc);
        }

    }

    public bool Locked{
		get{
			return locked;
		}
		set{
			locked = value;
			PreviewLabs.PlayerPrefs.SetBool (STR_MAPLOCKED + Id, value);
		}
	}
	

	public int Id{
		get{
			return id;
		}
	}

	public int StarNum{
		get{
			return starNum;
		}
		set{
		
			// Only a higher count is kept: setting 2 over a stored 3 changes nothing, not even
			// played.
			if (value > starNum) {
				played = true;
				starNum = value;
				PreviewLabs.PlayerPrefs.SetInt(STR_STAR+id,value);
			}
		}
	}

	public float BestTime{
		get{
			return bestTime;
		}
		set{
            played = true;
            // A time of 0 means none is stored yet, so the first value is always saved. After
            // that, only a smaller time replaces it, for example 62.5 over 65.0. played is set
            // even when the new time is not kept.
            if (bestTime == 0) {
                bestTime = value;
                PreviewLabs.PlayerPrefs.SetFloat(STR_BESTTIME + id, value);
				
				return;
			}
			if (bestTime > value) {
                bestTime = value;
				PreviewLabs.PlayerPrefs.SetFloat(STR_BESTTIME+id,value);

			}
	
		}
	}


}
