/*
 * Swaps the road pieces under fixed anchor transforms when the environment changes, without
 * touching the road the player is on. Start finds the anchors by name, stores them in the static
 * CurrentEnvironment and fills them from currentEnvironment. ChangeEnvironment only records a
 * pending set. The next SwitchRoad event moves in the turns and any road the player is not on, and
 * later events bring in each deferred road one at a time. Pieces taken off an anchor go back to
 * the previous set, or to the transitions parent if they are the transition.
 */
using UnityEngine;

public class WorldGeneration : MonoBehaviour 
{
	public Transform currentEnvironment;
	/// <summary>
	/// Both road flags and isEnvironmentSet must be true before ChangeEnvironment accepts a new
	/// set, so one change finishes before the next starts.
	/// </summary>
	bool isFirstRoadSet = false, isSecondRoadSet = false;
	public struct Environment
	{
		public Transform firstRoadStartPoint;
		public Transform secondRoadStartPoint;
		public Transform firstRoadEndPoint;
		public Transform secondRoadEndPoint;
		public Transform leftTurnStartPoint;
		public Transform leftTurnEndPoint;
		public Transform rightTurnEndPoint;
		public Transform rightTurnStartPoint;
	}

	public static Environment CurrentEnvironment;

	/// <summary>
	/// Roads that could not be placed because the player was on that anchor, or because a
	/// transition took their place, wait here until a later switch event attaches them.
	/// </summary>
	Transform firstRoadleftTransform = null;
	Transform secondRoadleftTransform = null;
	Transform previousEnvironment = null;
	Transform transitionsParent = null;
	bool isEnvironmentSet = false;
    private Transform transition;

    void Awake()
	{
		SwitchRoad.SwitchEvent += SwitchRoad_SwitchEvent;
	}
	
	/// <summary>
	/// Each event takes at most one step, in this order: the pending replacement, then the deferred
	/// first road, then the deferred second road. Each road step runs only once the player's
	/// current road starts at another anchor.
	/// </summary>
	void SwitchRoad_SwitchEvent (object sender, System.EventArgs e)
	{
		if(!isEnvironmentSet)
		{
			ReplaceEnvironment();
		}
		else if (!isFirstRoadSet && SwitchRoad.CurrentRoad.startPoint != CurrentEnvironment.firstRoadStartPoint)
		{
			RemovePreviousAddNewChild(firstRoadleftTransform,CurrentEnvironment.firstRoadStartPoint);

            // The end point is looked up by its full hierarchy path, so it resolves only after the
            // road sits under its anchor below World.
            CurrentEnvironment.firstRoadEndPoint = GameObject.Find ("World/FirstRoadStartPoint/FirstRoad/FirstRoadEndPoint").transform;
			isFirstRoadSet = true;
		}
		else if (!isSecondRoadSet && SwitchRoad.CurrentRoad.startPoint != CurrentEnvironment.secondRoadStartPoint)
		{
			RemovePreviousAddNewChild(secondRoadleftTransform,CurrentEnvironment.secondRoadStartPoint);

            CurrentEnvironment.secondRoadEndPoint = GameObject.Find ("World/SecondRoadStartPoint/SecondRoad/SecondRoadEndPoint").transform;
			isSecondRoadSet = true;
		}
	}
	void Start()
	{
        transitionsParent = GameObject.Find("Transitions").transform;

        CurrentEnvironment.firstRoadStartPoint = GameObject.Find ("FirstRoadStartPoint").transform;
		CurrentEnvironment.secondRoadStartPoint = GameObject.Find ("SecondRoadStartPoint").transform;
		CurrentEnvironment.firstRoadEndPoint = GameObject.Find ("FirstRoadEndPoint").transform;
        CurrentEnvironment.secondRoadEndPoint = GameObject.Find("SecondRoadEndPoint").transform;
        CurrentEnvironment.leftTurnStartPoint = GameObject.Find ("LeftTurnStartPoint").transform;
		CurrentEnvironment.rightTurnStartPoint = GameObject.Find ("RightTurnStartPoint").transform;

		CurrentEnvironment.firstRoadStartPoint.position = new Vector3 (0, 0, 35);
        ReplaceEnvironment();
		// The player starts on the second road, set after ReplaceEnvironment, so that first
		// replacement still compares against the earlier CurrentRoad.
		SwitchRoad.CurrentRoad.startPoint = CurrentEnvironment.secondRoadStartPoint;
		SwitchRoad.CurrentRoad.endPoint = CurrentEnvironment.secondRoadEndPoint;
	}

	void ReplaceEnvironment()
	{
		isEnvironmentSet = true;
		int currentEnvironmentChildCount = currentEnvironment.transform.childCount;
		int childIndex = 0;
		// childIndex advances only when a child stays in this set. Moving a child to an anchor
		// reparents it, so the next child shifts down to the same index. The loop still runs once
		// per original child, so four children take four passes.
		for (int i = 0; i<currentEnvironmentChildCount; i++) {

            if (currentEnvironment.transform.GetChild(childIndex).name == "FirstRoad")
            {
                if (SwitchRoad.CurrentRoad.startPoint != CurrentEnvironment.firstRoadStartPoint)
                {
                    // With no transition, the road is attached directly. With one, the transition
                    // takes the anchor and the road is kept in firstRoadleftTransform.
                    // isFirstRoadSet stays false, so a later switch event attaches the road.
                    if (transition == null) //one road
                    {
                        RemovePreviousAddNewChild(currentEnvironment.transform.GetChild(childIndex), CurrentEnvironment.firstRoadStartPoint);

                        CurrentEnvironment.firstRoadEndPoint = GameObject.Find("World/FirstRoadStartPoint/FirstRoad/FirstRoadEndPoint").transform;
                        isFirstRoadSet = true;
                    }
                    else //one road one transition
                    {
                        RemovePreviousAddNewChild(transition, CurrentEnvironment.firstRoadStartPoint);

                        CurrentEnvironment.firstRoadEndPoint = GameObject.Find("World/FirstRoadStartPoint/" + transition.name + "/EndPoint").transform;
                        firstRoadleftTransform = currentEnvironment.transform.GetChild(childIndex);
                        childIndex++;
                    }

                }
                else
                {
                    // The player is on this road, so it is not swapped now and waits for a later
                    // switch.
                    firstRoadleftTransform = currentEnvironment.transform.GetChild(childIndex);
                    childIndex++;
                }
            }
            else if (currentEnvironment.transform.GetChild(childIndex).name == "SecondRoad")
            {
                if (SwitchRoad.CurrentRoad.startPoint != CurrentEnvironment.secondRoadStartPoint)
                {
                    if (transition == null) //two roads
                    {
                        RemovePreviousAddNewChild(currentEnvironment.transform.GetChild(childIndex), CurrentEnvironment.secondRoadStartPoint);

                        CurrentEnvironment.secondRoadEndPoint = GameObject.Find("World/SecondRoadStartPoint/SecondRoad/SecondRoadEndPoint").transform;
                        isSecondRoadSet = true;
                    }
                    else //two road one transition
                    {
                        RemovePreviousAddNewChild(transition, CurrentEnvironment.secondRoadStartPoint);

                        CurrentEnvironment.secondRoadEndPoint = GameObject.Find("World/SecondRoadStartPoint/" + transition.name + "/EndPoint").transform;
                        secondRoadleftTransform = currentEnvironment.transform.GetChild(childIndex);
                        childIndex++;
                    }

                }
                else
                {
                    secondRoadleftTransform = currentEnvironment.transform.GetChild(childIndex);
                    childIndex++;
                }
            }
            else if (currentEnvironment.transform.GetChild(childIndex).name == "LeftTurn")
            {
                RemovePreviousAddNewChild(currentEnvironment.transform.GetChild(childIndex), CurrentEnvironment.leftTurnStartPoint);

                CurrentEnvironment.leftTurnEndPoint = GameObject.Find("World/LeftTurnStartPoint/LeftTurn/LeftTurnEndPoint").transform;

            }
            else if (currentEnvironment.transform.GetChild(childIndex).name == "RightTurn")
            {
                RemovePreviousAddNewChild(currentEnvironment.transform.GetChild(childIndex), CurrentEnvironment.rightTurnStartPoint);

                CurrentEnvironment.rightTurnEndPoint = GameObject.Find("World/RightTurnStartPoint/RightTurn/RightTurnEndPoint").transform;

            }
        }
    }

    public void ChangeEnvironment(string environmentSetName, Transform transition)
    {
        Transform newEnvironment = GameObject.Find("RoadsPool/" + environmentSetName).transform;
        

        // A request that arrives before the last change has fully applied, or that names the
        // current set, is ignored. Otherwise the swap waits for the next SwitchRoad event, and
        // both turn flags on SwitchRoad are cleared.
        if (isEnvironmentSet && isFirstRoadSet && isSecondRoadSet && newEnvironment != currentEnvironment)
        {
            previousEnvironment = currentEnvironment;
            isEnvironmentSet = false;

            this.transition = transition;

            currentEnvironment = newEnvironment;
            isFirstRoadSet = isSecondRoadSet = false;
            SwitchRoad.SetLeftTurnProperty = SwitchRoad.SetRightTurnProperty = false;
        }

        
    }
	
	void RemovePreviousAddNewChild(Transform newChild, Transform parent)
	{
		RemoveChild (parent);
		AddNewChild (newChild, parent);
    }
	
	static void AddNewChild(Transform newChild, Transform parent)
	{
		// A null child, such as a road never kept aside, leaves the anchor empty once its old
		// child is removed.
		if (newChild != null)
        {
            newChild.parent = parent;
			newChild.localPosition = new Vector3 (0, 0, 0);
			newChild.localEulerAngles = new Vector3 (0, 0, 0);
		}
	}

	void RemoveChild(Transform parent)
	{
		// Only the anchor's first child is moved out. A transition returns to the transitions
		// parent and clears the field, and any other piece goes back to previousEnvironment.
		// Either way its local pose is reset.
		if (parent.childCount > 0)
        {
            Transform parentChild = parent.GetChild(0).transform;
            if (parentChild == transition)
            {
                parentChild.parent = transitionsParent;
                transition = null;
            }
            else
            {
                parentChild.parent = previousEnvironment;
            }

            
			parentChild.localEulerAngles = new Vector3 (0, 0, 0);
			parentChild.localPosition = new Vector3 (0, 0, 0);
		}
	}

	void Update()
	{
				
	}
	void OnDestroy()
	{
		// SwitchEvent is static, so the handler is removed here to stop it from running on this
		// destroyed component.
		SwitchRoad.SwitchEvent -= SwitchRoad_SwitchEvent;
	}
}
