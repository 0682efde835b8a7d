/*
 * Boots the game once per run as a persistent singleton MonoBehaviour. The first instance survives
 * scene loads and creates the data and manager singletons in a fixed order. It also keeps a lookup
 * from product id to GoodMono for purchasable goods. Any later instance destroys its own
 * GameObject. When isTest is set, it unlocks every car and episode after the managers exist, and
 * it initialises the SoundManager on the same GameObject last.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameContext : MonoBehaviour
{
    public static GameContext gameContext;

    public bool isTest;//测试用控制器

    public PlayShare[] prefabs;//Player prefab

    public GameObject[] AICars;

    public bool deleteData;

    /// <summary>
    /// Keys are the itemName values of goods whose good_type is 2. Values start as null and must be
    /// set to a GoodMono before GetDiaEvent is called with that key.
    /// </summary>
    public Dictionary<string, GoodMono> ProDictionary;//通过ProductId寻找对应的产品模型组件


    void Awake()
	{
        //已经拥有了
        if (gameContext)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            gameContext = this;
            #region 初始化接口
            GameInterfaceImp imp = new GameInterfaceImp();
            imp.SetInterface(imp);
            #endregion

            #region 字典
            // Must exist before SetProducts fills it.
            ProDictionary = new Dictionary<string, GoodMono>();
            #endregion
            #region 数据
            // Order matters: GameDataGet must exist before SetProducts, MapManager and the other
            // managers read GameDataGet.Instance.
            new GameDataGet();//首先开启GameDataGet数据
            SetProducts();
            new PlayerManager();//首先开启存档数据
            new SetManager();//开启设置数据
            new GameMgr();//开启gameMgr

            new ResManager();

            CarManager carMgr= new CarManager(prefabs);//实例化汽车数据
			MapManager mapMgr= new MapManager();//实例化地图数据

			#endregion
			#region 测试
			// UnLockedEpisode also moves currentMap to each episode's first map, so after this
			// loop currentMap is the first map of the last episode.
			if (isTest) {//测试用
				for (int i = 0; i < carMgr.cars.Count; i++) {
					carMgr.cars [i].Locked = false;
				}
				for (int i = 0; i < mapMgr.Episodes.Length; i++) {
					mapMgr.UnLockedEpisode (i);
				}
			}
			#endregion
			// Needs a SoundManager component on this same GameObject; otherwise GetComponent
			// returns null and Init throws.
			gameObject.GetComponent<SoundManager>().Init();
		}
    }

	public void SetProducts(){
		for (int i = 0; i < GameDataGet.Instance.GetProductsForGooglePlay().Count; i++) {
			// A repeated itemName among type-2 goods makes Add throw ArgumentException.
			ProDictionary.Add(GameDataGet.Instance.GetProductsForGooglePlay()[i],null);
		}
	}
	public void GetDiaEvent(string str){
		// A key that is not in the dictionary throws KeyNotFoundException.
		ProDictionary[str].GetSomething();
	}





    /// <summary>
    /// Searches linearly by GameObject name and returns the first match, or logs and returns null
    /// when none matches.
    /// </summary>
    public GameObject GetAICarByName(string carname) {
        for (int i = 0; i < AICars.Length; i++)
        {
            if (AICars[i].name == carname)
            {
                return AICars[i];
            }
        }
        Debug.Log("没有车__" + carname) ;
        return null;
    }
}
