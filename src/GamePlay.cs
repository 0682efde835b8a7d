using UnityEngine;

/// <summary>
/// 游戏的入口
/// </summary>
public class GamePlay : MonoBehaviour
{
    public static GamePlay Instance;

    /// <summary>
    /// 测试用场景
    /// </summary>
    public bool guideScene;

    /// <summary>
    /// 当前关卡
    /// </summary>
    public Level currentLevel;

    /// <summary>
    ///  需要赋值使用的所有的关卡
    /// </summary>
    public Level[] levels;

    /// <summary>
    ///  存储怪物冲锋的运动路线
    /// </summary>
    public RankWaypointsContainer rankWay;
    /// <summary>
    /// 存储怪物正常运动路线
    /// </summary>
    public RCC_AIWaypointsContainer[] aiways;
    public CameraLookScene cls;

    public CameraStartAni csa;
    /// <summary>
    /// 反射探头
    /// </summary>
    public Cubemap cm;

    /// <summary>
    /// 箱子预设
    /// </summary>
    public GameObject prefabsGo;

    /// <summary>
    /// 摄像机的终点预设
    /// </summary>
    public GameObject prefabsFINISH;
    /// <summary>
    /// 圈数2的预设
    /// </summary>
    public GameObject prefabsLAP2;
    /// <summary>
    /// 圈数3的预设
    /// </summary>
    public GameObject prefabsLAP3;

    private int frameCountdown = 1;
    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Order matters: the level must be picked before the loop below destroys every other level,
    /// and the control must exist before GameStart, InitPlayer and LoadMaps run on it.
    /// </summary>
    public void StartGame()
    {
        // The race camera stays off while the intro camera plays. UIStart switches it off again
        // later in the countdown.
        RCC_Camera.Instance.cam.enabled = false;
        // The field now points at the scene copy, so later code, including UIStart, works on that
        // copy and not on the assigned object.
        csa = Instantiate(csa);
        csa.camera.gameObject.SetActive(false);
        currentLevel = levels[MapManager.Instance.currentMap.levelindex];
        // The guide scene always uses the first level, whatever map is chosen.
        if (guideScene) currentLevel = levels[0];
        GameMgr.Instance.gameControll = GameControll.CreateControl(guideScene, MapManager.Instance.currentMap.gameMode);
        currentLevel.gameObject.SetActive(true);
        for (int i = 0; i < 3; i++)
            csa.fonts[i].SetActive(false);
        // Only the chosen level survives. The array keeps references to the destroyed ones, and
        // Unity treats those references as null.
        for (int i = 0; i < levels.Length; i++)
            if (levels[i] != currentLevel)
                Destroy(levels[i].gameObject);
        if (SoundManager.Instance != null)
        {
            // The integer Random.Range excludes its upper bound, so this picks BGM1 to BGM4.
            int bgIndex = Random.Range(1, 5);
            SoundManager.Instance.PlayBGM("BGM" + bgIndex);
        }
        GameMgr.Instance.gameControll.GameStart(aiways, currentLevel.aiSpawnPoint);
        GameMgr.Instance.gameControll.InitPlayer();
        GameMgr.Instance.gameControll.LoadMaps();
        GameMgr.backPanel = BackPanel.Cars;
    }
    private void FixedUpdate()
    {
        GameMgr.Instance.GameUpdate();
    }
    private void LateUpdate()
    {
        // With frameCountdown reset to 1, the count reaches zero every frame, so the control's
        // LateUpdate runs each frame. A reset value of N would run it every Nth frame.
        frameCountdown--;
        if (frameCountdown == 0)
        {
            GameMgr.Instance.gameControll.LateUpdate();
            frameCountdown = 1;
        }
    }
    /// <summary>
    /// 开始游戏时的摄像机动画
    /// </summary>
    public void StarGame()
    {
        csa.Go = currentLevel.Go;
        csa.camera.gameObject.SetActive(true);
        csa.transform.position = currentLevel.playerSpawnPoint.position;
        csa.transform.rotation = currentLevel.playerSpawnPoint.rotation;
        csa.CameraAnimation();
    }
    /// <summary>
    /// 在指定地点释放盒子
    /// </summary>
    /// <param name="prefab"></param>
    public void CreateObjInGO(GameObject prefab)
    {
        // The previous marker is removed first, so only one lap or finish object sits under Go at
        // a time.
        Destroy(currentLevel.currentLAP);
        var marker = Instantiate(prefab, currentLevel.Go.transform);
        marker.transform.localPosition = Vector3.zero;
        marker.transform.localRotation = Quaternion.identity;
        marker.transform.localScale = Vector3.one * 3;
        currentLevel.currentLAP = marker;
    }
}
