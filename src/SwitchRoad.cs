/*
 * Keeps an endless road going by leapfrogging two road segments, with optional left or right turn
 * pieces placed between them. When this object's collider meets a named marker, OnTriggerEnter
 * either moves the segment that is not current to the end of the current one, or turns this object
 * ninety degrees and swaps which segment is current. CurrentRoad, the two turn flags and the two
 * events are static and shared, and every branch reads WorldGeneration.CurrentEnvironment's
 * transforms, so that environment must exist before any trigger or flag setter runs. A turn
 * requested through the flag properties is used up by the next switch marker.
 */
using System;
using UnityEngine;

public class SwitchRoad : MonoBehaviour {

    /// <summary>
    /// Holds the transforms of the segment this object is on. Because it is a static struct field,
    /// its members are assigned in place below, and both OnTriggerEnter and SwitchCurrentRoad
    /// choose a branch by comparing startPoint with the environment's first or second start
    /// transform.
    /// </summary>
    public static Road CurrentRoad;

    /// <summary>
    /// Raised after the next segment, and any turn piece, has been repositioned; sender and args
    /// are always null.
    /// </summary>
    public static event EventHandler SwitchEvent;

    /// <summary>
    /// Raised each time CurrentRoad is pointed at the other segment, also with null sender and
    /// args.
    /// </summary>
    public static event EventHandler CurrentRoadChangeEvent;

    //Triggers the event for Road change
    private static void TriggerRoadSwitchEvent()
    {
        // The null check keeps a raise with no subscribers from throwing.
        if (SwitchEvent != null)
        {
            SwitchEvent(null, null);
        }
    }

    //Triggers the event for Current road change
    private static void TriggerCurrentRoadChangeEvent()
    {
        if (CurrentRoadChangeEvent != null)
        {
            CurrentRoadChangeEvent(null, null);
        }
    }

    //To generate the location when the right turn is triggered
    private static bool SetRightTurn = false;
    /// <summary>
    /// The setter does nothing when the right turn start point has no children, so the flag can
    /// then be neither set nor cleared. Setting it true clears the left flag, so at most one turn
    /// is pending.
    /// </summary>
    public static bool SetRightTurnProperty
    {
        set
        {
            if (WorldGeneration.CurrentEnvironment.rightTurnStartPoint.childCount > 0)
            {
                if (value)
                {
                    SetLeftTurn = false;
                }
                SetRightTurn = value;
            }
        }
        get
        {
            return SetRightTurn;
        }
    }

    private static bool SetLeftTurn = false;
    /// <summary>
    /// Mirror of SetRightTurnProperty: guarded by the left turn start point having children, and
    /// setting it true clears the right flag.
    /// </summary>
    public static bool SetLeftTurnProperty
    {
        set
        {
            if (WorldGeneration.CurrentEnvironment.leftTurnStartPoint.childCount > 0)
            {
                if (value)
                {
                    SetRightTurn = false;
                }
                SetLeftTurn = value;
            }
        }
        get
        {
            return SetLeftTurn;
        }
    }

    void Start () {

	}
	
	void Update () {
	}

    //Based on the trigger generating the road and setting the current road
    private void OnTriggerEnter(Collider other)
    {
        // Markers are matched by object name, so a renamed marker silently skips its branch.
        if (other.name == "RoadSwitchCollider")
        {
            // On the first segment the second is placed after it; the matching branch below does
            // the reverse. If CurrentRoad matches neither start, nothing moves and no event is
            // raised.
            if (CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.firstRoadStartPoint)
            {
                if (SetRightTurn)
                {
                    // The flag is cleared first so one request yields one turn. The turn start is
                    // moved before the second road copies rightTurnEndPoint, so the end point is
                    // read after the turn has been placed.
                    SetRightTurn = false;
                    WorldGeneration.CurrentEnvironment.rightTurnStartPoint.eulerAngles
                        = WorldGeneration.CurrentEnvironment.firstRoadEndPoint.eulerAngles;
                    WorldGeneration.CurrentEnvironment.rightTurnStartPoint.position
                        = WorldGeneration.CurrentEnvironment.firstRoadEndPoint.position;
                    WorldGeneration.CurrentEnvironment.secondRoadStartPoint.position =
                        WorldGeneration.CurrentEnvironment.rightTurnEndPoint.position;
                    WorldGeneration.CurrentEnvironment.secondRoadStartPoint.eulerAngles =
                        WorldGeneration.CurrentEnvironment.rightTurnEndPoint.eulerAngles;
                }
                else
                if (SetLeftTurn)
                {
                    SetLeftTurn = false;
                    WorldGeneration.CurrentEnvironment.leftTurnStartPoint.eulerAngles
                        = WorldGeneration.CurrentEnvironment.firstRoadEndPoint.eulerAngles;
                    WorldGeneration.CurrentEnvironment.leftTurnStartPoint.position
                        = WorldGeneration.CurrentEnvironment.firstRoadEndPoint.position;
                    WorldGeneration.CurrentEnvironment.secondRoadStartPoint.position =
                        WorldGeneration.CurrentEnvironment.leftTurnEndPoint.position;
                    WorldGeneration.CurrentEnvironment.secondRoadStartPoint.eulerAngles =
                        WorldGeneration.CurrentEnvironment.leftTurnEndPoint.eulerAngles;
                }
                else
                {
                    // With no turn pending, both turn pieces are parked at y = 1000, away from the
                    // track, and the second road continues straight from the first road's end,
                    // facing the way this object faces.
                    WorldGeneration.CurrentEnvironment.leftTurnStartPoint.position = new Vector3(0, 1000, 0);
                    WorldGeneration.CurrentEnvironment.rightTurnStartPoint.position = new Vector3(0, 1000, 0);
                    WorldGeneration.CurrentEnvironment.secondRoadStartPoint.position = WorldGeneration.CurrentEnvironment.firstRoadEndPoint.position;
                    WorldGeneration.CurrentEnvironment.secondRoadStartPoint.eulerAngles = transform.eulerAngles;
                }
                TriggerRoadSwitchEvent();
            }
            else if (CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.secondRoadStartPoint)
            {
                if (SetRightTurn)
                {
                    SetRightTurn = false;
                    // Same steps as the first-road case with the segments' roles swapped: the
                    // first road is recycled ahead of the second.
                    WorldGeneration.CurrentEnvironment.rightTurnStartPoint.eulerAngles
                        = WorldGeneration.CurrentEnvironment.secondRoadEndPoint.eulerAngles;
                    WorldGeneration.CurrentEnvironment.rightTurnStartPoint.position
                        = WorldGeneration.CurrentEnvironment.secondRoadEndPoint.position;
                    WorldGeneration.CurrentEnvironment.firstRoadStartPoint.position =
                        WorldGeneration.CurrentEnvironment.rightTurnEndPoint.position;
                    WorldGeneration.CurrentEnvironment.firstRoadStartPoint.eulerAngles =
                        WorldGeneration.CurrentEnvironment.rightTurnEndPoint.eulerAngles;
                }
                else
                if (SetLeftTurn)
                {
                    SetLeftTurn = false;
                    WorldGeneration.CurrentEnvironment.leftTurnStartPoint.eulerAngles
                        = WorldGeneration.CurrentEnvironment.secondRoadEndPoint.eulerAngles;
                    WorldGeneration.CurrentEnvironment.leftTurnStartPoint.position
                        = WorldGeneration.CurrentEnvironment.secondRoadEndPoint.position;
                    WorldGeneration.CurrentEnvironment.firstRoadStartPoint.position =
                        WorldGeneration.CurrentEnvironment.leftTurnEndPoint.position;
                    WorldGeneration.CurrentEnvironment.firstRoadStartPoint.eulerAngles =
                        WorldGeneration.CurrentEnvironment.leftTurnEndPoint.eulerAngles;
                }
                else
                {
                    WorldGeneration.CurrentEnvironment.leftTurnStartPoint.position = new Vector3(0, 1000, 0);
                    WorldGeneration.CurrentEnvironment.rightTurnStartPoint.position = new Vector3(0, 1000, 0);
                    WorldGeneration.CurrentEnvironment.firstRoadStartPoint.position = WorldGeneration.CurrentEnvironment.secondRoadEndPoint.position;
                    WorldGeneration.CurrentEnvironment.firstRoadStartPoint.eulerAngles = transform.eulerAngles;
                }
                TriggerRoadSwitchEvent();
            }
        }
        else if (other.name == "LeftTurnCollider")
        {
            // A left turn rotates this object by -90 degrees about Y and a right turn by +90, so
            // the straight case above, which copies this object's rotation, aligns the next
            // segment with the new heading.
            transform.Rotate(new Vector3(0, -90, 0));
            SwitchCurrentRoad();
        }
        else if (other.name == "RightTurnCollider")
        {
            transform.Rotate(new Vector3(0, 90, 0));
            SwitchCurrentRoad();
        }
        else if (other.name == "CurrentRoadCollider")
        {
            // Swaps CurrentRoad like SwitchCurrentRoad does, but leaves it untouched when its
            // start matches neither segment.
            if (CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.secondRoadStartPoint) {
                CurrentRoad.startPoint = WorldGeneration.CurrentEnvironment.firstRoadStartPoint;
                CurrentRoad.endPoint = WorldGeneration.CurrentEnvironment.firstRoadEndPoint;
                TriggerCurrentRoadChangeEvent();
            }
            else if (CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.firstRoadStartPoint) {
                CurrentRoad.startPoint = WorldGeneration.CurrentEnvironment.secondRoadStartPoint;
                CurrentRoad.endPoint = WorldGeneration.CurrentEnvironment.secondRoadEndPoint;
                TriggerCurrentRoadChangeEvent();
            }
        }
    }

    //To swith the current road
    private void SwitchCurrentRoad()
    {
        // Any start other than the first segment's leads to the first, so an unmatched CurrentRoad
        // ends up on the first road.
        if (CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.firstRoadStartPoint)
        {
            CurrentRoad.startPoint = WorldGeneration.CurrentEnvironment.secondRoadStartPoint;
            CurrentRoad.endPoint = WorldGeneration.CurrentEnvironment.secondRoadEndPoint;
            TriggerCurrentRoadChangeEvent();
        }
        else
        {
            CurrentRoad.startPoint = WorldGeneration.CurrentEnvironment.firstRoadStartPoint;
            CurrentRoad.endPoint = WorldGeneration.CurrentEnvironment.firstRoadEndPoint;
            TriggerCurrentRoadChangeEvent();
        }
    }

    /// <summary>
    /// Pairs a segment's start and end transforms; the struct is copied by value but the Transforms
    /// it holds are shared references.
    /// </summary>
    public struct Road
    {
        public Transform startPoint;
        public Transform endPoint;
    }
}
