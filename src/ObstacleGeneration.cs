/*
 * Places named, pre-built objects from a scene pool along one of two roads, and returns them to
 * the pool once the camera has passed them. Every child of the object called ObstaclePool is
 * indexed by name. Placing an object moves it from that dictionary into a per-road list, and
 * resetting moves it back. Requests for the road not yet entered are queued and placed only when
 * SwitchRoad raises SwitchEvent. CurrentRoadChangeEvent then appends them to the current-road
 * list. Both lists keep placement order, so Update tests only the first entry and each new
 * placement measures from the last.
 */
using UnityEngine;
using System.Collections.Generic;    //Allows us to use Lists. 
#pragma warning disable 0649
public class ObstacleGeneration : MonoBehaviour
{  
    /// <summary>
    /// Distance along the road's forward axis that an object must fall behind the camera before
    /// Update returns it to the pool.
    /// </summary>
    public float resettingOffset;

    /// <summary>
    /// Idle pooled objects keyed by GameObject name. Names must be unique, because Dictionary.Add
    /// throws on a repeated key both in Start and in ResetObstacle. A placed object is removed from
    /// here and held in a road list instead.
    /// </summary>
    private Dictionary<string, Transform> objectsInPool;

    /// <summary>
    /// Objects placed on the road the player is on, in placement order. Index 0 is the one Update
    /// checks and resets first.
    /// </summary>
    public List<Transform> obstaclesOnCurrentRoad;
    /// <summary>
    /// Objects placed on the other road by SwitchRoad_SwitchEvent, kept apart until
    /// CurrentRoadChangeEvent appends them to obstaclesOnCurrentRoad.
    /// </summary>
    private List<Transform> obstaclesOnNextRoad;

    /// <summary>
    /// Requests queued by AddObstacleFromPoolOnNextRoad, placed front to back on the next
    /// SwitchEvent.
    /// </summary>
    private List<PendingObstacleData> pendingObstacles;

    private GameObject pool;

    /// <summary>
    /// Assigned in Start, not Awake.
    /// </summary>
    public static ObstacleGeneration instance;

    /// <summary>
    /// Sideways distance of the LEFT and RIGHT lanes from the road start point; MID sits on the
    /// start point itself.
    /// </summary>
    float laneOffset=4F;

    public class ObstacleResetEventArgs : System.EventArgs
    {
        public Transform obstacle;
        public ObstacleResetEventArgs(Transform obstacle)
        {
            this.obstacle = obstacle;
        }
    }

    public static event System.EventHandler<ObstacleResetEventArgs> ObstacleResetEvent;

    static void TriggerObstacleResetEvent(ObstacleResetEventArgs args)
    {

        if (ObstacleResetEvent != null)
        {
            ObstacleResetEvent(null, args);
        }
    }

    /// <summary>
    /// Creates the lists and subscribes to the static SwitchRoad events before Start fills the
    /// pool. OnDestroy unsubscribes, so the static events stop calling a destroyed instance.
    /// </summary>
    void Awake()
    {
        objectsInPool = new Dictionary<string, Transform>();
        obstaclesOnCurrentRoad = new List<Transform>();
        obstaclesOnNextRoad = new List<Transform>();
        pendingObstacles = new List<PendingObstacleData>();
        SwitchRoad.CurrentRoadChangeEvent += SwitchRoad_CurrentRoadChangeEvent;
        SwitchRoad.SwitchEvent += SwitchRoad_SwitchEvent;
    }

    /// <summary>
    /// Picks the road that is not SwitchRoad.CurrentRoad by comparing start points against the
    /// environment's first road, then places every queued request on it.
    /// </summary>
    void SwitchRoad_SwitchEvent(object sender, System.EventArgs e)
    {
        SwitchRoad.Road tempRoad;
        if (SwitchRoad.CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.firstRoadStartPoint)
        {
            tempRoad.startPoint = WorldGeneration.CurrentEnvironment.secondRoadStartPoint;
            tempRoad.endPoint = WorldGeneration.CurrentEnvironment.secondRoadEndPoint;
        }
        else
        {
            tempRoad.startPoint = WorldGeneration.CurrentEnvironment.firstRoadStartPoint;
            tempRoad.endPoint = WorldGeneration.CurrentEnvironment.firstRoadEndPoint;
        }
        // The count is taken once and the loop always reads index 0, which drains the queue in
        // order. A request whose name is not in the pool, or whose position would pass the road
        // end, is dropped and not retried.
        int pendingObstacleCount = pendingObstacles.Count;

        for (int index = 0; index < pendingObstacleCount; index++)
        {
            if (AddObstacleFromPool(pendingObstacles[0].lane, pendingObstacles[0].distanceFromLastObstacle, pendingObstacles[0].obstacleName, tempRoad, obstaclesOnNextRoad))
            {
                // Appending after each success lets the next request measure its distance from
                // this object.
                obstaclesOnNextRoad.Add(objectsInPool[pendingObstacles[0].obstacleName]);
                objectsInPool.Remove(pendingObstacles[0].obstacleName);
            }
            pendingObstacles.RemoveAt(0);
        }
    }

    public struct PendingObstacleData
    {
        public PlayerMovement.LANE lane;
        public float distanceFromLastObstacle;
        public string obstacleName;
    }

    void SwitchRoad_CurrentRoadChangeEvent(object sender, System.EventArgs e)
    {
        ChangeCurrentObstacleList();
    }

    void Start()
    {
        instance = this;
        pool = GameObject.Find("ObstaclePool");

        // Indexes every direct child of ObstaclePool; a repeated child name makes Add throw.
        foreach (Transform obstacle in pool.transform)
        {
            objectsInPool.Add(obstacle.name,  obstacle);

        }
    }

    void Update()
    {
        if (obstaclesOnCurrentRoad.Count > 0)
        {
            // A forward whose z truncates to 0 selects the x axis; otherwise z is used.
            if ((int)SwitchRoad.CurrentRoad.startPoint.forward.z == 0)
            {
                // Multiplying both sides by the forward component makes the behind-the-camera test
                // work for either travel direction. At most one object is reset per frame.
                if (SwitchRoad.CurrentRoad.startPoint.forward.x * obstaclesOnCurrentRoad[0].position.x + resettingOffset < SwitchRoad.CurrentRoad.startPoint.forward.x * Camera.main.transform.position.x)
                {
                    ResetObstacle(obstaclesOnCurrentRoad);
                }
            }
            else
            {
                // Example: forward z = -1, object z = -20, camera z = -30, offset 5 gives 20 + 5 <
                // 30, so the object is reset.
                if (SwitchRoad.CurrentRoad.startPoint.forward.z * obstaclesOnCurrentRoad[0].position.z + resettingOffset < SwitchRoad.CurrentRoad.startPoint.forward.z * Camera.main.transform.position.z)
                {
                    ResetObstacle(obstaclesOnCurrentRoad);

                }
            }
        }
    }

    /// <summary>
    /// Returns obstacleList[0] to the pool: it is reactivated, parented under ObstaclePool at its
    /// local origin, and re-indexed by name. Callers must pass a non-empty list.
    /// </summary>
    void ResetObstacle(List<Transform> obstacleList)
    {
        obstacleList[0].gameObject.SetActive(true);
        // Raised with a null sender before reparenting, so handlers still see the object's road
        // position and parent.
        TriggerObstacleResetEvent(new ObstacleResetEventArgs(obstacleList[0]));
        obstacleList[0].parent = pool.transform;
        obstacleList[0].localPosition = new Vector3(0, 0, 0);
        objectsInPool.Add(obstacleList[0].name, obstacleList[0]);
        obstacleList.RemoveAt(0);
    }

    /// <summary>
    /// Appends every next-road object to the current list in order, so index 0 stays the earliest
    /// placed.
    /// </summary>
    void ChangeCurrentObstacleList()
    {

        int obstaclesOnNextRoadCount = obstaclesOnNextRoad.Count;
        for (int index = 0; index < obstaclesOnNextRoadCount; index++)
        {
            obstaclesOnCurrentRoad.Add(obstaclesOnNextRoad[0]);
            obstaclesOnNextRoad.RemoveAt(0);
        }
    }

    /// <summary>
    /// Resets every object on both roads and drops queued requests, leaving all placed objects back
    /// in the pool.
    /// </summary>
    public void ClearAllObstacles()
    {
        int obstaclesOnCurrentRoadCount = obstaclesOnCurrentRoad.Count;
        for (int index = 0; index < obstaclesOnCurrentRoadCount; index++)
        {
            ResetObstacle(obstaclesOnCurrentRoad);
        }

        obstaclesOnCurrentRoadCount = obstaclesOnNextRoad.Count;
        for (int index = 0; index < obstaclesOnCurrentRoadCount; index++)
        {
            ResetObstacle(obstaclesOnNextRoad);
        }
        pendingObstacles.Clear();
    }

    /// <summary>
    /// Places the object immediately and reports success. Returns false when the name is not in the
    /// pool or the position would pass the road end.
    /// </summary>
    public bool AddObstacleFromPoolOnCurrentRoad(PlayerMovement.LANE lane, float distanceFromLastObstacle, string obstacleName)
    {
        if (AddObstacleFromPool(lane, distanceFromLastObstacle, obstacleName, SwitchRoad.CurrentRoad, obstaclesOnCurrentRoad))
        {
            obstaclesOnCurrentRoad.Add(objectsInPool[obstacleName]);
            objectsInPool.Remove(obstacleName);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shorthand for queuing a MID-lane object for the next road.
    /// </summary>
    public void Add(float distanceFromLastObstacle, string obstacleName)
    {
        AddObstacleFromPoolOnNextRoad(PlayerMovement.LANE.MID, distanceFromLastObstacle, obstacleName);
    }

    /// <summary>
    /// Only queues the request; nothing moves until SwitchRoad_SwitchEvent.
    /// </summary>
    public void AddObstacleFromPoolOnNextRoad(PlayerMovement.LANE lane, float distanceFromLastObstacle, string obstacleName)
    {
        PendingObstacleData temp;
        temp.distanceFromLastObstacle = distanceFromLastObstacle;
        temp.lane = lane;
        temp.obstacleName = obstacleName;
        pendingObstacles.Add(temp);
    }

    /// <summary>
    /// Positions a pooled object on road. The caller moves it from the dictionary into
    /// obstaclesList only when this returns true.
    /// </summary>
    bool AddObstacleFromPool(PlayerMovement.LANE lane, float distanceFromLastObstacle, string obstacleName, SwitchRoad.Road road, List<Transform> obstaclesList)
    {
        if (objectsInPool.ContainsKey(obstacleName))
        {
            Transform tempObstacle = objectsInPool[obstacleName];
            tempObstacle.gameObject.SetActive(true);
            // Forward coordinate is the distance past the last object in obstaclesList, or past
            // the road start when the list is empty. Example: with forward (0,0,-1), last object
            // at z = 50 and distance 10, the result is z = 40.
            float cordinates = 0;

            if (obstaclesList.Count > 0)
            {
                if ((int)road.startPoint.forward.z == 0)
                {
                    cordinates = obstaclesList[obstaclesList.Count - 1].position.x + road.startPoint.forward.x * distanceFromLastObstacle;
                }
                else
                {
                    cordinates = obstaclesList[obstaclesList.Count - 1].position.z + road.startPoint.forward.z * distanceFromLastObstacle;

                }
            }
            else
            {
                if ((int)road.startPoint.forward.z == 0)
                {
                    cordinates = road.startPoint.position.x + road.startPoint.forward.x * distanceFromLastObstacle;
                }
                else
                {
                    cordinates = road.startPoint.position.z + road.startPoint.forward.z * distanceFromLastObstacle;

                }
            }

            // The lateral coordinate comes from the right vector and laneOffset: LEFT subtracts,
            // RIGHT adds, MID uses the start point. y is always 0.
            switch (lane)
            {
                case PlayerMovement.LANE.LEFT:
                    if ((int)road.startPoint.right.z == 0)
                    {
                        tempObstacle.position = new Vector3(road.startPoint.position.x + road.startPoint.right.x * -laneOffset, 0, cordinates);
                    }else{
                        tempObstacle.position =  new Vector3(cordinates,0, road.startPoint.position.z + road.startPoint.right.z * -laneOffset);
                    }
                    
                    break;
                case PlayerMovement.LANE.MID:
                    if ((int)road.startPoint.right.z == 0)
                    {
                        tempObstacle.position = new Vector3(road.startPoint.position.x, 0, cordinates);
                    }
                    else
                    {
                        tempObstacle.position = new Vector3(cordinates, 0, road.startPoint.position.z);
                    }
                        break;
                case PlayerMovement.LANE.RIGHT:
                    if ((int)road.startPoint.right.z == 0)
                    {
                     tempObstacle.position = new Vector3(road.startPoint.position.x + road.startPoint.right.x * laneOffset, 0, cordinates);
                    }else{
                     tempObstacle.position = new Vector3(cordinates,0, road.startPoint.position.z + road.startPoint.right.z * laneOffset);
                    }
                    break;
            }
            // Same sign trick as Update rejects a position beyond road.endPoint. Example: forward
            // x = -1, end x = -100 and object x = -110 give 110 > 100, so placement fails.
            if ((int)road.startPoint.forward.z == 0)
            {
                if (road.startPoint.forward.x * tempObstacle.position.x > road.startPoint.forward.x * road.endPoint.position.x)
                {
                    // The object has not yet been reparented, so this zeroes it relative to the
                    // pool, and it stays in the dictionary.
                    tempObstacle.localPosition = new Vector3(0, 0, 0);
                    return false;
                }
            }
            else
            {
                if (road.startPoint.forward.z * tempObstacle.position.z > road.startPoint.forward.z * road.endPoint.position.z)
                {
                    tempObstacle.localPosition = new Vector3(0, 0, 0);
                    return false;
                }
            }
            // Parenting to the start point makes the object move with that road.
            tempObstacle.parent = road.startPoint;
            return true;
        }
        return false;
    }
    void OnDestroy()
    {
        SwitchRoad.CurrentRoadChangeEvent -= SwitchRoad_CurrentRoadChangeEvent;
        SwitchRoad.SwitchEvent -= SwitchRoad_SwitchEvent;
    }

}
#pragma warning restore 0649
