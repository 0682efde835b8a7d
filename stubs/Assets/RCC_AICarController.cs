// Stand-in for the vehicle asset's AI driver (RCC_AICarController), with the game's own race
// bookkeeping. When enabled it steers its car toward the next point of waypointsContainer at full
// gas. The rank and lap members work whether or not it is enabled (the player's copy is disabled
// during the race): GameControll calls CalculateForwardDis/CalculateBackDis for every active car
// each frame, and that moves the car along the rank waypoints:
// - the next rank waypoint counts as reached within ReachRadius; reaching waypoint 0 adds a lap;
// - progress = lap * waypoint count + waypoints passed in this lap, then the distance left to the
//   next rank waypoint; CalculateRank* gives 1 + the number of cars ahead (ties go to the car
//   earlier in the list), so the ranks are 1..N with no two the same;
// - alltime adds the frame time while the controller is enabled (Update) and starttime is true;
//   starttime ends when the car has done the map's laps.
using System.Collections.Generic;
using UnityEngine;

public class RCC_AICarController : MonoBehaviour
{
    private const float ReachRadius = 12f;
    private const float BoostTime = 3f;

    [System.NonSerialized]
    public RCC_CarControllerV3 carController;
    public RCC_AIWaypointsContainer waypointsContainer;
    public int nextWaypoint;
    public bool isRaycast;

    public string racername;
    public string carname;
    public CarLevel cl;
    public bool isPlayer;

    public int lap;
    public int rank;
    public int currentRankWaypoint;
    public int nextRankWaypoint;
    public Vector3 currentDir;
    public bool starttime;
    public float alltime;

    private RankWaypointsContainer rankWay;
    private int progress;
    private float disToNext;
    private float maxSpeed;
    private float acc;
    private float boostTimer;

    void Awake()
    {
        carController = GetComponent<RCC_CarControllerV3>();
        isPlayer = GetComponent<PlayShare>() != null;
    }

    void Update()
    {
        if (starttime)
        {
            alltime += Time.deltaTime;
        }
        if (boostTimer > 0)
        {
            boostTimer -= Time.deltaTime;
            if (boostTimer <= 0)
            {
                carController.maxspeed = maxSpeed;
                carController.engineTorque = acc;
            }
        }
        List<Transform> points = waypointsContainer.waypoints;
        nextWaypoint %= points.Count;
        if (Vector3.Distance(transform.position, points[nextWaypoint].position) < ReachRadius)
        {
            nextWaypoint = (nextWaypoint + 1) % points.Count;
        }
        Vector3 local = transform.InverseTransformPoint(points[nextWaypoint].position);
        float angle = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
        carController.steerInput = Mathf.Clamp(angle / 30f, -1f, 1f);
        carController.gasInput = 1f;
        carController.brakeInput = 0f;
    }

    public void SetAiInfo(string racerName, string displayCarName, CarLevel cl, float maxSpeed, float acc)
    {
        racername = racerName;
        carname = displayCarName;
        this.cl = cl;
        this.maxSpeed = maxSpeed;
        this.acc = acc;
        carController.maxspeed = maxSpeed;
        carController.engineTorque = acc;
    }

    /// <summary>
    /// startRank is the rank until the first ranking; startRank2 is not used.
    /// </summary>
    public void SetRankWayPoint(RankWaypointsContainer rw, bool isForward, int startLap, int startRank, int startRank2, int currentRankWayPoint)
    {
        rankWay = rw;
        lap = startLap;
        rank = startRank;
        int n = rw.waypoints.Count;
        currentRankWaypoint = currentRankWayPoint;
        nextRankWaypoint = (currentRankWayPoint + (isForward ? 1 : -1) + n) % n;
        currentDir = rw.waypoints[nextRankWaypoint].position - rw.waypoints[currentRankWaypoint].position;
    }

    public void CalculateForwardDis()
    {
        CalculateDis(1);
    }

    public void CalculateBackDis()
    {
        CalculateDis(-1);
    }

    public void CalculateRankForward(List<RCC_AICarController> cars)
    {
        CalculateRank(cars);
    }

    public void CalculateRankBack(List<RCC_AICarController> cars)
    {
        CalculateRank(cars);
    }

    /// <summary>
    /// step is 1 along the rank waypoints, -1 against them.
    /// </summary>
    private void CalculateDis(int step)
    {
        List<Transform> points = rankWay.waypoints;
        int n = points.Count;
        if (Vector3.Distance(transform.position, points[nextRankWaypoint].position) < ReachRadius)
        {
            currentRankWaypoint = nextRankWaypoint;
            nextRankWaypoint = (nextRankWaypoint + step + n) % n;
            if (currentRankWaypoint == 0)
            {
                lap++;
                if (lap >= MapManager.Instance.currentMap.lap)
                {
                    starttime = false;
                }
            }
        }
        currentDir = points[nextRankWaypoint].position - points[currentRankWaypoint].position;
        disToNext = Vector3.Distance(transform.position, points[nextRankWaypoint].position);
        progress = lap * n + (currentRankWaypoint * step % n + n) % n;
    }

    private void CalculateRank(List<RCC_AICarController> cars)
    {
        int me = cars.IndexOf(this);
        rank = 1;
        for (int i = 0; i < cars.Count; i++)
        {
            if (i == me)
                continue;
            RCC_AICarController other = cars[i];
            if (other.progress > progress
                || (other.progress == progress && (other.disToNext < disToNext || (other.disToNext == disToNext && i < me))))
            {
                rank++;
            }
        }
    }

    /// <summary>
    /// Puts the car back on the track at its last rank waypoint, standing, facing the next one.
    /// </summary>
    public void RestPos()
    {
        Vector3 from = rankWay.waypoints[currentRankWaypoint].position;
        transform.position = from;
        transform.rotation = Quaternion.LookRotation(rankWay.waypoints[nextRankWaypoint].position - from);
        carController.CurrentSpeed = 0;
    }

    /// <summary>
    /// AI nitro: for BoostTime seconds the top speed is 20 higher and the engine 3000 stronger.
    /// </summary>
    public void UseFull()
    {
        boostTimer = BoostTime;
        carController.maxspeed = maxSpeed + 20f;
        carController.engineTorque = acc + 3000f;
    }
}
