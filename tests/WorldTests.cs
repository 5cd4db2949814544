/*
 * Plays runs and checks where road pieces are laid and which pool each piece sits under. Road
 * start points move forward in steps of Scenes.RoadLength from z 35, compared here to three
 * decimal places.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void RoadsAreLaidAheadWithPiecesEvenWhenTheSwitchIsJumpedAndPiecesBehindTheCameraGoBackToThePool ()
	{
		Player player = Game.Start ();
		player.Run ("click PlayBtn");
		player.Survive (3.9f);
		player.Run ("click JUMP");
		player.Survive (1.1f);
		Transform second = GameObject.Find ("SecondRoadStartPoint").transform;
		// The second road lies one RoadLength past the first and holds more than one child, so
		// pieces were laid even though the switch was jumped.
		Assert.Equal (35 + Scenes.RoadLength, second.position.z, 3);
		Assert.NotEqual (0, second.childCount - 1);
		Transform door = GameObject.Find ("1_door_1").transform;
		Assert.Equal ("ObstaclePool", door.parent.name);
		player.Survive (8);
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
		// By then the first road has moved past it to 35 + 2 × RoadLength.
		Assert.Equal (35 + 2 * Scenes.RoadLength, GameObject.Find ("FirstRoadStartPoint").transform.position.z, 3);
	}

	[Fact]
	public void ChangeEnvironmentLaysTheTransitionAndThenTheNewSetsRoads ()
	{
		Player player = Game.Start ();
		player.Run ("click PlayBtn");
		GameObject.Find ("World").GetComponent<WorldGeneration> ().ChangeEnvironment ("Ice", GameObject.Find ("Transitions/Bridge").transform);
		player.Survive (8);
		Assert.NotNull (GameObject.Find ("World/SecondRoadStartPoint/Bridge"));
		player.Survive (6);
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
		// Once passed, the Bridge is back under Transitions; the Snow pool holds four pieces and
		// the Ice pool none.
		Assert.Equal ("Transitions", GameObject.Find ("Bridge").transform.parent.name);
		Assert.Equal (4, GameObject.Find ("RoadsPool/Snow").transform.childCount);
		Assert.Equal (0, GameObject.Find ("RoadsPool/Ice").transform.childCount);
	}

	[Fact]
	public void ARightTurnIsLaidAtTheRoadsEndAndTurnsTheCharacter ()
	{
		Player player = Game.Start ();
		player.Run ("click PlayBtn");
		SwitchRoad.SetRightTurnProperty = true;
		player.Survive (5);
		Transform turn = GameObject.Find ("RightTurnStartPoint").transform;
		// The turn sits at the old road's end, and the next road starts 10 across and 10 further
		// on, turned 90°, so it runs along x.
		Assert.Equal (new Vector3 (0, 0, 35 + Scenes.RoadLength), turn.position);
		Transform second = GameObject.Find ("SecondRoadStartPoint").transform;
		Assert.Equal (new Vector3 (10, 0, 45 + Scenes.RoadLength), second.position);
		Assert.Equal (90, second.eulerAngles.y, 1);
		player.RunTo (44 + Scenes.RoadLength);
		player.Run ("wait 0.1");
		Assert.Equal (90, Game.Character.transform.eulerAngles.y, 1);
		Assert.Equal (second, SwitchRoad.CurrentRoad.startPoint);
		player.Run ("wait 3.5");
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
		// After the turn the first road is laid one RoadLength along x from the second.
		Assert.Equal (new Vector3 (10 + Scenes.RoadLength, 0, 45 + Scenes.RoadLength), GameObject.Find ("FirstRoadStartPoint").transform.position);
	}
}
