/*
 * Plays the run itself through the Player: the tutorial on the first start, speed levels, jumping
 * and diving, punching doors, and the barrel, snowball, coin, cherry and sledge pieces and powers.
 * Game.Place puts a pooled piece in the middle lane at a given distance. RunTo and Survive move
 * the character on frame by frame and stop early once the run ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	static Player Play (string prefs = "{}")
	{
		Player player = Game.Start (prefs);
		player.Run ("click PlayBtn", "wait 0.5");
		return player;
	}

	[Fact]
	public void TutorialShowsOnTheFirstStartAndAnyButtonStartsTheRun ()
	{
		// With the tutorial on, PlayBtn shows only TUTORIAL; OkBtn must start the run and clear
		// GameConstants.ShowTutorial.
		Player player = Game.Start (tutorial: true);
		player.Run ("click PlayBtn", "wait 1");
		Assert.Equal (new[] { PopUp.TUTORIAL }, Game.Shown);
		player.Run ("click OkBtn", "wait 2");
		Assert.Equal (new[] { PopUp.GAMEPLAY }, Game.Shown);
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
		Assert.False (GameConstants.ShowTutorial);
	}

	[Fact]
	public void PlayResetsTheHudAndTheRunSpeedsUpEveryTenSeconds ()
	{
		Player player = Play ();
		Assert.Equal (new[] { PopUp.GAMEPLAY }, Game.Shown);
		Assert.Equal ("0", Game.Label (PopUp.GAMEPLAY, "Doors"));
		Assert.False (GamePlay.instance.powerBtn.activeSelf);
		float cameraY = Camera.main.transform.position.y;
		// Survive punches doors and jumps barrels and snowballs, so the run lasts: level 0 after 8
		// seconds with over 800 points; level 1 after 11 seconds with speed 22 and a field of view
		// between 61 and 62; the camera's height unchanged.
		player.Survive (8);
		Assert.Equal (0, Game.Character.Level);
		Assert.True (GamePlay.SESSION_SCORE > 800);
		player.Survive (3);
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
		Assert.Equal (1, Game.Character.Level);
		Assert.Equal (22, Game.Character.characterSpeed);
		Assert.InRange (Camera.main.fieldOfView, 61f, 62f);
		Assert.Equal (cameraY, Camera.main.transform.position.y, 3);
		Assert.True (int.Parse (Game.Label (PopUp.GAMEPLAY, "Doors")) >= 2);
	}

	[Fact]
	public void JumpRisesAndASwipeDownDivesBackToTheRoadButAJumpDoesNotPassADoor ()
	{
		Player player = Play ();
		// LeftArrow must lift the character above y 8 within 0.2 seconds, and a downward swipe
		// brings it back below 1.5; a jump made at z 70, before the first door, still ends the
		// run.
		player.Run ("key LeftArrow", "wait 0.2");
		Assert.Equal (PlayerState.JUMP, PlayerMovement.playerState);
		Assert.True (Game.Character.transform.position.y > 8);
		player.Run ("swipe down", "wait 0.2");
		Assert.Equal (PlayerState.RUNNING, PlayerMovement.playerState);
		Assert.True (Game.Character.transform.position.y < 1.5f);
		player.RunTo (70);
		player.Run ("click JUMP", "wait 0.5");
		Assert.Equal (GameState.OVER, PlayerMovement.state);
	}

	[Fact]
	public void ATimedPunchBreaksTheDoorAndAnUntimedOneEndsTheRun ()
	{
		Player player = Play ();
		// A tap at z 67 is in time to break the first door, counted in Doors; a tap at z 100 is
		// not, and the run ends before z 120 with Doors still 1.
		player.RunTo (67);
		player.Run ("tap", "wait 1");
		Assert.Equal ("1", Game.Label (PopUp.GAMEPLAY, "Doors"));
		player.RunTo (100);
		player.Run ("tap");
		player.RunTo (120);
		Assert.Equal (GameState.OVER, PlayerMovement.state);
		Assert.Equal ("1", Game.Label (PopUp.GAMEPLAY, "Doors"));
	}

	[Fact]
	public void ABarrelEndsTheRunUnlessJumpedOrPassedWithAPowerThatLastsItsCountOfPieces ()
	{
		// With one saved sledge, the jump at z 14 must keep the run going and count the placed
		// coin; the sledge power started next must carry the character past the barrel at 85 and
		// the door, and end by z 100, while a barrel placed afterwards ends the run.
		Player player = Play ("{\"SLEDGES\": 1}");
		Game.Place ("barrel", 85);
		Game.Place ("Coin (2)", 0);
		Game.Place ("snowball", 13);
		player.RunTo (14);
		player.Run ("click JUMP", "wait 0.7");
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
		Assert.Equal ("1", Game.Label (PopUp.GAMEPLAY, "Coins"));
		player.Run ("click PowerBtn");
		Assert.Equal (PlayerState.SLEDGE, PlayerMovement.playerState);
		player.RunTo (100);
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
		Assert.Equal (PlayerState.RUNNING, PlayerMovement.playerState);
		Assert.Equal ("1", Game.Label (PopUp.GAMEPLAY, "Doors"));
		Game.Place ("barrel (1)", 10);
		player.Run ("wait 1");
		Assert.Equal (GameState.OVER, PlayerMovement.state);
	}
}

public class PickupTests
{
	[Fact]
	public void CoinsCountForTheRunAndTheSavedTotalAndTheThirdCherryGivesThePower ()
	{
		Player player = Game.Start ("{\"TOTAL_COINS\": 5}");
		player.Run ("click PlayBtn", "wait 0.5");
		Game.Place ("Coin (2)", 80);
		Game.Place ("cherries (2)", 3);
		Game.Place ("cherries (3)", 3);
		player.RunTo (21);
		Assert.Equal ("1", Game.Label (PopUp.GAMEPLAY, "Coins"));
		Assert.Equal (6, PlayerDataFile.TotalCoins);
		Assert.Equal (PlayerState.RUNNING, PlayerMovement.playerState);
		Game.Place ("cherries (4)", 3);
		player.RunTo (26);
		Assert.Equal (PlayerState.CHERRY, PlayerMovement.playerState);
		Assert.Equal (GameConstants.POWER_SPEED, Game.Character.characterSpeed);
		Assert.Equal (0, GamePlay.SESSION_CHERRIES);
		// Under CHERRY, a barrel and a snowball placed close ahead must do no harm, and the power
		// must be over by z 80 with the run going and the door broken.
		Game.Place ("barrel", 3);
		Game.Place ("snowball", 3);
		player.RunTo (33);
		Assert.Equal (PlayerState.CHERRY, PlayerMovement.playerState);
		player.RunTo (80);
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
		Assert.Equal (PlayerState.RUNNING, PlayerMovement.playerState);
		Assert.Equal ("1", Game.Label (PopUp.GAMEPLAY, "Doors"));
	}

	[Fact]
	public void PowerBtnSpendsASledgeAtMostThreeTimesARunForTheLengthOfItsLevel ()
	{
		// With 5 sledges at level 2, each press costs one sledge and lasts
		// SLEDGE_POWER_DURATION[2], and the state is set back to RUNNING between presses; after
		// three presses the button hides, and a fourth press spends nothing, leaving 2, which the
		// Sledges label shows.
		Player player = Game.Start ("{\"SLEDGES\": 5, \"SLEDGE_LVL\": 2}");
		player.Run ("click PlayBtn", "wait 0.5");
		for (int i = 0; i < 3; i++) {
			player.Run ("click PowerBtn");
			Assert.Equal (PlayerState.SLEDGE, PlayerMovement.playerState);
			Assert.Equal (GameConstants.SLEDGE_POWER_DURATION[2], Game.Character.powerUpTime);
			PlayerMovement.instance.ChangePlayerState (PlayerState.RUNNING);
		}
		Assert.Equal (2, PlayerDataFile.Sledges);
		Assert.False (GamePlay.instance.powerBtn.activeSelf);
		player.Run ("click PowerBtn");
		Assert.Equal (2, PlayerDataFile.Sledges);
		Assert.Equal ("2", Game.Label (PopUp.GAMEPLAY, "Sledges"));
	}
}
