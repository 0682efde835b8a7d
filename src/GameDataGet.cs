/*
 * Reads the game's configuration tables for players, cars, goods, maps and AI cars from assets
 * under Resources and turns their rows into small data objects for the managers. The constructor
 * publishes itself as Instance, loads all five tables and rewrites map texts from English to
 * Chinese in place. Each getter first re-runs the matching Init method, which loads a table only
 * while its field is still null. It then finds rows by array index or by scanning for an id. Car
 * upgrade rows are grouped by carid, one row per level, and levels past the end use the last row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region 动态数据获取 
public class GameDataGet
{
    public static GameDataGet Instance;
    /// <summary>
    /// Each table field is filled by Resources.Load with an as cast. A missing asset, or one of
    /// another type, leaves the field null, and the first getter that reads it throws
    /// NullReferenceException.
    /// </summary>
    public PlayerConfigSheetSerializableSet playerInfoSet;
    public CarInfoConfigSheetSerializableSet carInfoSet;
    public GoodsInfoConfigSheetSerializableSet goodInfoSet;
    public MapInfoConfigSheetSerializableSet mapInfoSet;
    public AiCarInfoConfigSheetSerializableSet aiInfoSet;
    public GameDataGet()
    {
        Instance = this;
        InitPlayerInfo();
        InitCarInfo();
        InitGoodInfo();
        InitMapInfo();
        InitAiInfo();
        // Runs after InitMapInfo because it walks mapInfoSet. It changes the loaded rows
        // themselves, so every later read sees the Chinese texts.
        ModiferInfo();
    }
    private void InitPlayerInfo()
    {
        // The null check keeps repeated Init calls from the getters cheap: Resources is read only
        // until a load succeeds.
        if (playerInfoSet == null)
        {
            playerInfoSet = Resources.Load("PlayerConfigSheetSerializableSet") as PlayerConfigSheetSerializableSet;
        }
    }
    private void InitCarInfo()
    {
        if (carInfoSet == null)
        {
            carInfoSet = Resources.Load("CarInfoConfigSheetSerializableSet") as CarInfoConfigSheetSerializableSet;
        }
    }
    private void InitGoodInfo()
    {
        if (goodInfoSet == null)
        {
            goodInfoSet = Resources.Load("GoodsInfoConfigSheetSerializableSet") as GoodsInfoConfigSheetSerializableSet;
        }
    }
    private void InitMapInfo()
    {
        if (mapInfoSet == null)
        {
            mapInfoSet = Resources.Load("MapInfoConfigSheetSerializableSet") as MapInfoConfigSheetSerializableSet;
        }
    }
    private void InitAiInfo()
    {
        if (aiInfoSet == null)
        {
            aiInfoSet = Resources.Load("AiCarInfoConfigSheetSerializableSet") as AiCarInfoConfigSheetSerializableSet;
        }
    }


    //获取汽车数据
    public List<CarInfoConfigSheet> GetCarInfos(int carid)
    {
        InitCarInfo();
        // Collects every row whose carid matches, in sheet order; the upgrade getters read
        // position i of this list as level i. An unknown carid yields an empty list.
        List<CarInfoConfigSheet> param = new List<CarInfoConfigSheet>();
        for (int i = 0; i < carInfoSet.CarInfoConfigs.Length; i++)
        {
            if (carInfoSet.CarInfoConfigs[i].carid == carid)
            {
                param.Add(carInfoSet.CarInfoConfigs[i]);
            }
        }
        return param;
    }

    //获取某个车的 金币类型或者钻石类型
    public CarPrice GetCarInfoCoinOrDiaAndPrice(int carid)
    {

        List<CarInfoConfigSheet> carInfos = GetCarInfos(carid);
        CarPrice theCarPrice = new CarPrice();
        // price[0] is a currency flag where 0 means coins and any other value means not coins;
        // price[1] is the amount. An unknown carid leaves carInfos empty, and carInfos[0] then
        // throws ArgumentOutOfRangeException.
        theCarPrice.isCoins = carInfos[0].price[0] == 0;
        theCarPrice.price = carInfos[0].price[1];
        return theCarPrice;
    }

    //获取某个车的 等级
    public CarLevel GetCarInfoRate(int carid)
    {
        List<CarInfoConfigSheet> carInfos = GetCarInfos(carid);
        // Enum.Parse without the ignoreCase argument is case-sensitive, and it throws
        // ArgumentException when rate names no CarLevel member.
        return (CarLevel)Enum.Parse(typeof(CarLevel), carInfos[0].rate);
    }
    //获取车的升级速度数据 _carid表示车具体ID  _level代表哪个等级 0-9级
    public CarUpData GetCarInfoSpeed(int carid, int level)
    {
        CarUpData carUpdata = new CarUpData();
        List<CarInfoConfigSheet> carInfos = GetCarInfos(carid);
        // Each upgrade array is read as currency flag, price, value. A level past the last row
        // reuses the last row: with 10 rows, level 12 gives row 9. A negative level passes this
        // test and then throws on the index.
        if (level < carInfos.Count) {
            carUpdata.isCoins = carInfos[level].carMaxSpeed[0] == 0;
            carUpdata.price = carInfos[level].carMaxSpeed[1];
            carUpdata.theValue = carInfos[level].carMaxSpeed[2];
        } else {
            carUpdata.isCoins = carInfos[carInfos.Count - 1].carMaxSpeed[0] == 0;
            carUpdata.price = carInfos[carInfos.Count - 1].carMaxSpeed[1];
            carUpdata.theValue = carInfos[carInfos.Count - 1].carMaxSpeed[2];
        }
        return carUpdata;
    }

    //获取车的升级加速度数据 _carid表示车具体ID  _level代表哪个等级 0-9级
    public CarUpData GetCarInfoAcc(int carid, int level)
    {
        CarUpData carUpdata = new CarUpData();

        List<CarInfoConfigSheet> carInfos = GetCarInfos(carid);
        // Uses the same array layout and last-row clamping as GetCarInfoSpeed, read from carAcc.
        if (level < carInfos.Count){
            carUpdata.isCoins = carInfos[level].carAcc[0] == 0;
            carUpdata.price = carInfos[level].carAcc[1];
            carUpdata.theValue = carInfos[level].carAcc[2];
        }else {
			carUpdata.isCoins = carInfos[carInfos.Count-1].carAcc[0] == 0;
			carUpdata.price = carInfos[carInfos.Count-1].carAcc[1];
			carUpdata.theValue = carInfos[carInfos.Count-1].carAcc[2];
		}
        return carUpdata;
    }
    //获取车的升级刹车数据 _carid表示车具体ID  _level代表哪个等级 0-9级
    public CarUpData GetCarInfoBrake(int carid, int level)
    {
        CarUpData carUpdata = new CarUpData();

        List<CarInfoConfigSheet> carInfos = GetCarInfos(carid);
        // Uses the same array layout and last-row clamping, read from carBrake.
        if (level < carInfos.Count){
			carUpdata.isCoins = carInfos[level].carBrake[0] == 0;
			carUpdata.price = carInfos[level].carBrake[1];
			carUpdata.theValue = carInfos[level].carBrake[2];
		}else {
			carUpdata.isCoins = carInfos[carInfos.Count-1].carBrake[0] == 0;
			carUpdata.price = carInfos[carInfos.Count-1].carBrake[1];
			carUpdata.theValue = carInfos[carInfos.Count-1].carBrake[2];
		}
        return carUpdata;
    }
    //获取车的升级氮气数据 _carid表示车具体ID  _level代表哪个等级 0-9级
    public CarUpData GetCarInfoNos(int carid, int level)
    {
        CarUpData carUpdata = new CarUpData();

        List<CarInfoConfigSheet> carInfos = GetCarInfos(carid);
        if (level < carInfos.Count)
        {
            carUpdata.isCoins = carInfos[level].carNos[0] == 0;
            // The price is cast to int, so any fractional part stored in carNos is dropped.
            carUpdata.price = (int)carInfos[level].carNos[1];
            carUpdata.theValue = carInfos[level].carNos[2];
        }
        else
        {
            carUpdata.isCoins = carInfos[carInfos.Count - 1].carNos[0] == 0;
            carUpdata.price = (int)carInfos[carInfos.Count - 1].carNos[1];
            carUpdata.theValue = carInfos[carInfos.Count - 1].carNos[2];
        }
        return carUpdata;
    }

    #region 关卡数据
    public int MapCount
    {
        get
        {
            InitMapInfo();
            // Counts rows, so every row of the map table is one map.
            return mapInfoSet.MapInfoConfigs.Length;
        }
    }
    public int EpisodeCount
    {
        get
        {
            InitMapInfo();
            // Takes the last row's episodeid plus one. This equals the episode count only when
            // that row has the highest id: if it is 8, there are 9 episodes. An empty table throws
            // on index -1.
            return mapInfoSet.MapInfoConfigs[mapInfoSet.MapInfoConfigs.Length - 1].episodeid + 1;
        }

    }
    //传进来的是地图结构中的MapId
    public MapData GetMapdata(int byMapid)
    {

        // ModiferInfo runs again on every call. The Chinese texts match none of its English keys,
        // so rows already rewritten stay unchanged.
        InitMapInfo();
        ModiferInfo();
        MapData param = new MapData();

        // byMapid is the row index in MapInfoConfigs, not a field value; an index out of range
        // throws IndexOutOfRangeException.
        param.episodeid = mapInfoSet.MapInfoConfigs[byMapid].episodeid;                  //章节id
        param.isexam = mapInfoSet.MapInfoConfigs[byMapid].isexam;						//是否是考试
        param.episode_name = mapInfoSet.MapInfoConfigs[byMapid].episode_name;               //章节名
        param.level_name = mapInfoSet.MapInfoConfigs[byMapid].level_name;				    //关卡名
        param.scene_name = mapInfoSet.MapInfoConfigs[byMapid].scene_name;                 //场景名
        param.desc = mapInfoSet.MapInfoConfigs[byMapid].desc;						        //目标名
        param.mode = mapInfoSet.MapInfoConfigs[byMapid].mode;							    //游戏模式
        param.sceneid = mapInfoSet.MapInfoConfigs[byMapid].sceneid;					   	//场景id
        param.levelindex = mapInfoSet.MapInfoConfigs[byMapid].levelindex;				    //层级;
        param.lap = mapInfoSet.MapInfoConfigs[byMapid].lap;
        param.passtimer = mapInfoSet.MapInfoConfigs[byMapid].passtimer;                    //时间赛模式的通过时间
        param.record = mapInfoSet.MapInfoConfigs[byMapid].record;                          //记录
        param.first_price = mapInfoSet.MapInfoConfigs[byMapid].first_price;                //第一次才会奖励的钱数

        // Copies exactly three price entries; a row with fewer than three throws.
        param.price = new int[3];
        for (int i = 0; i < 3; i++)
        {
            param.price[i] = mapInfoSet.MapInfoConfigs[byMapid].price[i];
        }

        // A flag of 0 means the unlock cost is paid in coins, so true here stands for coins; index
        // 1 holds the amount.
        param.level_unlock_price_type = mapInfoSet.MapInfoConfigs[byMapid].level_unlock_price[0] == 0;
        param.level_unlock_price = mapInfoSet.MapInfoConfigs[byMapid].level_unlock_price[1];
        param.advice_car = mapInfoSet.MapInfoConfigs[byMapid].advice_car;
        //Ai信息
        #region AI信息
        param.aicount = mapInfoSet.MapInfoConfigs[byMapid].aiInfoId.Length;

        // The new array receives the row's aiInfoId values one by one, so writing to aiids leaves
        // the table row as it was.
        param.aiids = new int[param.aicount];
        for (int i = 0; i < param.aiids.Length; i++)
        {
            param.aiids[i] = mapInfoSet.MapInfoConfigs[byMapid].aiInfoId[i];
        }
        #endregion

        return param;
    }
    //选出考试关系的章节或者关卡信息
    //传进来的是章节结构中的exam_sceneid
    public EpisodeData GetEpisodeData(int byEpisodeDataId)
    {
        InitMapInfo();
        ModiferInfo();
        EpisodeData param = new EpisodeData();

        // Returns the first row that both has the given episodeid and is marked isexam. When no
        // such row exists the result is null, which callers have to check.
        for (int i = 0; i < mapInfoSet.MapInfoConfigs.Length; i++)
        {
            if (mapInfoSet.MapInfoConfigs[i].episodeid == byEpisodeDataId && mapInfoSet.MapInfoConfigs[i].isexam)
            {
                param.episode_name = mapInfoSet.MapInfoConfigs[i].episode_name;                    //章节名
                // Follows the same flag rule as the unlock price: 0 in exam_cost[0] means coins,
                // and exam_cost[1] is the amount.
                param.exam_price_type = mapInfoSet.MapInfoConfigs[i].exam_cost[0] == 0;
                param.exam_price = mapInfoSet.MapInfoConfigs[i].exam_cost[1];                          //考试该花多少钱
                param.exam_des = mapInfoSet.MapInfoConfigs[i].exam_des;	//章节关卡解锁目标
                param.exam_sceneid = mapInfoSet.MapInfoConfigs[i].sceneid;                     //章节Exam对应的sceneid
                param.exam_scene_name = mapInfoSet.MapInfoConfigs[i].scene_name;               //场景名
                param.exam_level_name = mapInfoSet.MapInfoConfigs[i].level_name;				//关卡名
                param.advice_car = mapInfoSet.MapInfoConfigs[i].advice_car;
                return param;
            }
        }
        return null;
    }

    public AiCarData GetAiCarData(int byaiid)
    {
        InitAiInfo();
        AiCarData param = new AiCarData();
        // byaiid is an index into AiCarInfoConfigs, such as a value taken from MapData.aiids. rate
        // must name a CarLevel member, or Enum.Parse throws.
        param.cl = (CarLevel)Enum.Parse(typeof(CarLevel), aiInfoSet.AiCarInfoConfigs[byaiid].rate);
        param.carname = aiInfoSet.AiCarInfoConfigs[byaiid].carname;
        param.maxspeed = aiInfoSet.AiCarInfoConfigs[byaiid].maxspeed;
        param.acc = aiInfoSet.AiCarInfoConfigs[byaiid].acc;
        return param;
    }
    #endregion

    #region 商品信息
    public int GoodNum
    {
        get
        {
            InitGoodInfo();
            return goodInfoSet.GoodsInfoConfigs.Length;
        }
    }
    public GoodInfo GetGoodInfo(int bygoodid)
    {
        InitGoodInfo();
        // Only the upper bound is checked: an id past the end is logged and gives null, while a
        // negative id throws IndexOutOfRangeException.
        if (bygoodid >= goodInfoSet.GoodsInfoConfigs.Length)
        {
            Debug.Log("超出___");
            return null;
        }
        else
        {
			GoodInfo param = new GoodInfo();
			param.id = goodInfoSet.GoodsInfoConfigs [bygoodid].id;
			param.good_type = goodInfoSet.GoodsInfoConfigs [bygoodid].good_type;
			param.page = goodInfoSet.GoodsInfoConfigs [bygoodid].page;
			param.picid = goodInfoSet.GoodsInfoConfigs [bygoodid].picid;
			param.itemName = goodInfoSet.GoodsInfoConfigs [bygoodid].itemName;
			param.money = goodInfoSet.GoodsInfoConfigs [bygoodid].money;
			param.price = goodInfoSet.GoodsInfoConfigs [bygoodid].price;
			param.coinsnum = goodInfoSet.GoodsInfoConfigs [bygoodid].coinsnum;
			param.diamondnum = goodInfoSet.GoodsInfoConfigs [bygoodid].diamondnum;
			param.nosnum = goodInfoSet.GoodsInfoConfigs [bygoodid].nosnum;
			param.carids = goodInfoSet.GoodsInfoConfigs [bygoodid].carids;
			param.removeads = goodInfoSet.GoodsInfoConfigs [bygoodid].removeads;
			param.des = goodInfoSet.GoodsInfoConfigs [bygoodid].des;
			param.cost = goodInfoSet.GoodsInfoConfigs [bygoodid].cost;
			param.discount = goodInfoSet.GoodsInfoConfigs [bygoodid].discount;
			param.rebuy = goodInfoSet.GoodsInfoConfigs [bygoodid].rebuy;
			return param;
        }
    }

    //获得在PlayerGoogle的所有产品
    public List<string> GetProductsForGooglePlay()
    {
        InitGoodInfo();
        List<string> param = new List<string>();
        for (int i = 0; i < goodInfoSet.GoodsInfoConfigs.Length; i++)
        {
            // Lists only goods whose good_type is 2, by itemName and in table order.
            // GameContext.SetProducts uses these names as dictionary keys.
            if (goodInfoSet.GoodsInfoConfigs[i].good_type == 2)
            {
                param.Add(goodInfoSet.GoodsInfoConfigs[i].itemName);
            }
        }
        return param;
    }
    #endregion
    #region 玩家信息
    public PlayerInfo GetPlayerInfo()
    {
        InitPlayerInfo();
        PlayerInfo param = new PlayerInfo();
        // Reads only the first row of the player table, so the default amounts come from row 0
        // whatever other rows the table holds.
        param.defaultcoins = playerInfoSet.PlayerConfigs[0].defaultcoins;
        param.defaultdiamond = playerInfoSet.PlayerConfigs[0].defaultdiamond;
        param.defaultnos = playerInfoSet.PlayerConfigs[0].defaultnos;
        param.defaultcoinsByAds = playerInfoSet.PlayerConfigs[0].defaultcoinsByAds;
        param.defaultnosByAds = playerInfoSet.PlayerConfigs[0].defaultnosByAds;
        // The ads counter always starts at 0 instead of being read from the table.
        param.defaultadsnumber = 0;
        return param;
    }
    #endregion

    private void ModiferInfo() {

        // Matches are exact and case-sensitive, and any text without an entry stays as it was.
        // Each rewrite changes the loaded row object itself, which is why later calls find nothing
        // left to replace.
        foreach (MapInfoConfigSheet map in mapInfoSet.MapInfoConfigs) {

			// Every entry of the exam_des array is checked and replaced on its own.
			for (int i = 0; i < map.exam_des.Length; i++) {
				if (map.exam_des [i] == "Unlock Episode 1") {
					map.exam_des [i] = "解锁章节1";
				} else if (map.exam_des [i] == "Unlock Episode 2") {
					map.exam_des [i] = "解锁章节2";
				} else if (map.exam_des [i] == "Unlock Episode 3") {
					map.exam_des [i] = "解锁章节3";
				} else if (map.exam_des [i] == "Unlock Episode 4") {
					map.exam_des [i] = "解锁章节4";
				} else if (map.exam_des [i] == "Unlock Episode 5") {
					map.exam_des [i] = "解锁章节5";
				} else if (map.exam_des [i] == "Unlock Episode 6") {
					map.exam_des [i] = "解锁章节6";
				} else if (map.exam_des [i] == "Unlock Episode 7") {
					map.exam_des [i] = "解锁章节7";
				} else if (map.exam_des [i] == "Unlock Episode 8") {
					map.exam_des [i] = "解锁章节8";
				} else if (map.exam_des [i] == "Unlock Episode 9") {
					map.exam_des [i] = "解锁章节9";
				} else if (map.exam_des [i] == "Get 3000 Coins") {
					map.exam_des [i] = "获得3000金币";
				} else if (map.exam_des [i] == "Get 9000 Coins") {
					map.exam_des [i] = "获得9000金币";
				} else if (map.exam_des [i] == "Get 15000 Coins") {
					map.exam_des [i] = "获得15000金币";
				} else if (map.exam_des [i] == "Get 30000 Coins") {
					map.exam_des [i] = "获得30000金币";
				} else if (map.exam_des [i] == "Get 45000 Coins") {
					map.exam_des [i] = "获得45000金币";
				} else if (map.exam_des [i] == "Get 60000 Coins") {
					map.exam_des [i] = "获得60000金币";
				} else if (map.exam_des [i] == "Get 75000 Coins") {
					map.exam_des [i] = "获得75000金币";
				} else if (map.exam_des [i] == "Get 90000 Coins") {
					map.exam_des [i] = "获得90000金币";
				} else if (map.exam_des [i] == "Get 120000 Coins") {
					map.exam_des [i] = "获得120000金币";
				}
			}
			// level_name, episode_name, desc and scene_name are each translated by a chain of
			// their own, so one call translates all four of a map.
			if (map.level_name == "Southern Europe") {
				map.level_name = "南欧";
			} else if (map.level_name == "North America") {
				map.level_name = "北美";
			} else if (map.level_name == "East Asia") {
				map.level_name = "东亚";
			} else if (map.level_name == "North Africa") {
				map.level_name = "北非";
			} else if (map.level_name == "Western Europe") {
				map.level_name = "西欧";
			} else if (map.level_name == "Middle East") {
				map.level_name = "中东";
			}
			if (map.episode_name == "1-The Emergence Of New Racer") {
				map.episode_name = "1-新赛车手的出现";
			} else if (map.episode_name == "2-Invitation To Knockout") {
				map.episode_name = "2-邀请参加淘汰赛";
			} else if (map.episode_name == "3-Race Against The Clock") {
				map.episode_name = "3-与时间赛跑";
			} else if (map.episode_name == "4-Encounter Famous Racer") {
				map.episode_name = "4-遇到著名赛车手";
			} else if (map.episode_name == "5-To Fame") {
				map.episode_name = "5-成名";
			} else if (map.episode_name == "6-The Smallest Gap") {
				map.episode_name = "6-最小的差距";
			} else if (map.episode_name == "7-Set Of Stars") {
				map.episode_name = "7-成为明星";
			} else if (map.episode_name == "8-The Only Trump Card") {
				map.episode_name = "8-唯一的王牌";
			} else if (map.episode_name == "9-Tribute To Legend") {
				map.episode_name = "9-向传奇致敬";
			}
			if (map.desc == "Rank Race - Pass by ranking the top 3.") {
				map.desc = "排名赛 - 进入前三名.";
			} else if (map.desc == "Exam - Pass by ranking the top 1.") {
				map.desc = "考试 - 获得第一名.";
			} else if (map.desc == "Elimination Race - Weed out the last one in every 15s.") {
				map.desc = "淘汰赛 - 每15秒淘汰一个最后一名.";
			} else if (map.desc == "Time Race - Arrive in 50s.") {
				map.desc = "计时赛 - 50秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 55s.") {
				map.desc = "计时赛 - 55秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 110s.") {
				map.desc = "计时赛 - 110秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 75s.") {
				map.desc = "计时赛 - 75秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 100s.") {
				map.desc = "计时赛 - 100秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 144s.") {
				map.desc = "计时赛 - 144秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 78s.") {
				map.desc = "计时赛 - 78秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 48s.") {
				map.desc = "计时赛 - 48秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 137s.") {
				map.desc = "计时赛 - 137秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 35s.") {
				map.desc = "计时赛 - 35秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 85s.") {
				map.desc = "计时赛 - 85秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 40s.") {
				map.desc = "计时赛 - 40秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 95s.") {
				map.desc = "计时赛 - 95秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 42s.") {
				map.desc = "计时赛 - 42秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 45s.") {
				map.desc = "计时赛 - 45秒内到达终点.";
			} else if (map.desc == "Time Race - Arrive in 90s.") {
				map.desc = "计时赛 - 90秒内到达终点.";
			}  else if (map.desc == "") {
				map.desc = "";
			} else if (map.desc == "") {
				map.desc = "";
			}
			if (map.scene_name == "Exam 1") {
				map.scene_name = "考试 1";
			} else if (map.scene_name == "Exam 2") {
				map.scene_name = "考试 2";
			} else if (map.scene_name == "Exam 3") {
				map.scene_name = "考试 3";
			} else if (map.scene_name == "Exam 4") {
				map.scene_name = "考试 4";
			} else if (map.scene_name == "Exam 5") {
				map.scene_name = "考试 5";
			} else if (map.scene_name == "Exam 6") {
				map.scene_name = "考试 6";
			} else if (map.scene_name == "Exam 7") {
				map.scene_name = "考试 7";
			} else if (map.scene_name == "Exam 8") {
				map.scene_name = "考试 8";
			} else if (map.scene_name == "Exam 9") {
				map.scene_name = "考试 9";
			} 
        }
    }
}
#endregion 
