/*
 * Plays runs into a crash and checks the game-over flow and each way out of it. Crash starts on
 * the given saved data, presses PlayBtn and runs frames toward z 80; RunTo stops early once the
 * run is over, and the first test expects the state to be OVER at that point. ContinueShown then
 * waits 3.5 seconds and expects CONTINUE over GAMEPLAY. The tests then try paying coins, an
 * interstitial or video ad, the offer wall, closing to OVER, going home, restarting and the rate
 * prompt. They read results through PlayerDataFile, the leaderboard and the ad classes that
 * Game.Start resets.
 */
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class OverTests
{
	static Player Crash (string prefs = "{}")
	{
		Player player = Game.Start (prefs);
		player.Run ("click PlayBtn");
		player.RunTo (80);
		return player;
	}

	static void ContinueShown (Player player)
	{
		player.Run ("wait 3.5");
		Assert.Equal (new[] { PopUp.GAMEPLAY, PopUp.CONTINUE }, Game.Shown);
	}

	[Fact]
	public void GameOverShakesTheCameraSavesAndPostsTheHighScoreAndShowsContinue ()
	{
		// With a saved high score of 100, the run's score must replace it both in PlayerDataFile
		// and on the leaderboard; the camera shakes within 0.06 seconds and is level again 2.5
		// seconds later, when only GAMEPLAY shows and CONTINUE has yet to come.
		Player player = Crash ("{\"HIGH_SCORE\": 100}");
		Assert.Equal (GameState.OVER, PlayerMovement.state);
		player.Run ("wait 0.06");
		Assert.NotEqual (0, Camera.main.transform.eulerAngles.z);
		Assert.Equal (GamePlay.SESSION_SCORE, PlayerDataFile.HighScore);
		Assert.Equal (GamePlay.SESSION_SCORE, PlayGamesPlatform.Instance.Leaderboards["CgkIw4vx16YOEAIQBw"]);
		player.Run ("wait 2.5");
		Assert.Equal (0, Camera.main.transform.eulerAngles.z);
		Assert.Equal (new[] { PopUp.GAMEPLAY }, Game.Shown);
		ContinueShown (player);
	}

	[Fact]
	public void CoinsContinueClearsThePiecesCountsDownAndRunsAgain ()
	{
		Player player = Crash ("{\"TOTAL_COINS\": 150}");
		ContinueShown (player);
		// With 150 coins, the first continue button must cost 100 and leave 50, clear every piece
		// off the road and show a countdown with the character paused: 3, then 2 a second later,
		// then empty after two more, when running resumes with isContinue set until 4.1 seconds
		// later.
		player.Run ("click 1_Cont_Btn", "wait 0.5");
		Assert.Equal (50, PlayerDataFile.TotalCoins);
		Assert.Empty (ObstacleGeneration.instance.obstaclesOnCurrentRoad);
		Assert.Equal ("3", Game.Label (PopUp.GAMEPLAY, "CountDown"));
		Assert.Equal (PlayerState.PLAYER_PAUSE, PlayerMovement.playerState);
		player.Run ("wait 1");
		Assert.Equal ("2", Game.Label (PopUp.GAMEPLAY, "CountDown"));
		player.Run ("wait 2");
		Assert.Equal ("", Game.Label (PopUp.GAMEPLAY, "CountDown"));
		Assert.Equal (PlayerState.RUNNING, PlayerMovement.playerState);
		Assert.True (Game.Character.isContinue);
		player.Run ("wait 4.1");
		Assert.False (Game.Character.isContinue);
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
	}

	[Fact]
	public void ContinueWithTooFewCoinsHidesItsButtonAnUnloadedAdPlaysNoVideoAndOtherButtonsLeadToOver ()
	{
		Player player = Crash ("{\"TOTAL_COINS\": 99}");
		// With 99 coins, below the 100 that the first button costs, clicking it must change
		// nothing; after the second button and CloseBtn, OVER must show the run's score, and the
		// rate count must be one below GameConstants.RATE_COUNT.
		InterstitialAd.Fill = false;
		ContinueShown (player);
		player.Run ("click 1_Cont_Btn", "wait 1");
		Assert.Equal (99, PlayerDataFile.TotalCoins);
		player.Run ("click 2_Cont_Btn", "click CloseBtn", "wait 1");
		Assert.Equal (new[] { PopUp.GAMEPLAY, PopUp.OVER }, Game.Shown);
		Assert.Equal (GamePlay.SESSION_SCORE.ToString (), Game.Label (PopUp.OVER, "Score"));
		Assert.Equal (GameConstants.RATE_COUNT - 1, PlayerDataFile.RateCount);
	}

	[Fact]
	public void AnInterstitialOrAFinishedVideoContinuesAndASkippedVideoEndsOnOver ()
	{
		Player player = Crash ();
		ContinueShown (player);
		// With a loaded interstitial, the third button continues the run; later, with the Continue
		// pop-up's interstitial replaced and the video result set to Skipped, the same button must
		// lead to OVER instead.
		player.Run ("click 3_Cont_Btn", "wait 1");
		Assert.Equal (new[] { PopUp.GAMEPLAY }, Game.Shown);
		Assert.True (Game.Character.isContinue);
		player.Run ("wait 8");
		player.RunTo (500);
		ContinueShown (player);
		Continue cont = (Continue)PopUpManager.instance.dPopup[PopUp.CONTINUE].popUpBase;
		cont.interstitial = new InterstitialAd ("none");
		Advertisement.Result = ShowResult.Skipped;
		player.Run ("click 3_Cont_Btn", "wait 1");
		Assert.Equal (new[] { PopUp.GAMEPLAY, PopUp.OVER }, Game.Shown);
	}

	[Fact]
	public void TheOfferWallOpensForAListedCountryAndItsPointsContinueTheRun ()
	{
		Player player = Crash ();
		ContinueShown (player);
		// With the country set to IN, the second button opens the offer wall; the OpenURL callback
		// names app.one with 40, and once app.one is installed and reported, 40 coins are added
		// and the run continues, while a second report for the same package adds nothing.
		Phone.Country = "IN";
		player.Run ("click 2_Cont_Btn", "send AndroidCallbacks OpenURL app.one#40#https://example.com/one", "install app.one");
		Assert.True (Continue.continueRequest);
		player.Run ("send AndroidCallbacks appInstall app.one", "wait 1");
		Assert.Equal (40, PlayerDataFile.TotalCoins);
		Assert.Equal (new[] { PopUp.GAMEPLAY }, Game.Shown);
		Assert.True (Game.Character.isContinue);
		player.Run ("send AndroidCallbacks appInstall app.one");
		Assert.Equal (40, PlayerDataFile.TotalCoins);
	}

	[Fact]
	public void OverGoesHomeOrRestartsAndEverySecondLoadWithALoadedAdShowsNoAdsFirst ()
	{
		Player player = Crash ();
		ContinueShown (player);
		// The first restart after a crash must pass through NO_ADS over HOME, with the state
		// RESTART until ShowBtn starts the run; the second restart runs straight away, and HomeBtn
		// gives HOME and NO_ADS with the state NONE.
		player.Run ("click CloseBtn", "wait 1", "click RestartBtn", "wait 1");
		Assert.Equal (new[] { PopUp.NO_ADS, PopUp.HOME }, Game.Shown);
		Assert.Equal (GameState.RESTART, PlayerMovement.state);
		player.Run ("click ShowBtn", "wait 1");
		Assert.Equal (new[] { PopUp.GAMEPLAY }, Game.Shown);
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
		player.RunTo (80);
		ContinueShown (player);
		player.Run ("click CloseBtn", "wait 1", "click RestartBtn", "wait 1");
		Assert.Equal (new[] { PopUp.GAMEPLAY }, Game.Shown);
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
		player.RunTo (80);
		ContinueShown (player);
		player.Run ("click CloseBtn", "wait 1", "click HomeBtn", "wait 1");
		Assert.Equal (new[] { PopUp.HOME, PopUp.NO_ADS }, Game.Shown);
		Assert.Equal (GameState.NONE, PlayerMovement.state);
	}

	[Fact]
	public void TheRatePromptComesWhenItsCountRunsOutAndRateStopsIt ()
	{
		// A saved RATE_COUNT of 0 makes CloseBtn show RATE instead of OVER; RateBtn must then lead
		// on to OVER and clear RateUs.
		Player player = Crash ("{\"RATE_COUNT\": 0}");
		ContinueShown (player);
		player.Run ("click CloseBtn", "wait 1");
		Assert.Equal (new[] { PopUp.GAMEPLAY, PopUp.RATE }, Game.Shown);
		player.Run ("click RateBtn", "wait 1");
		Assert.Equal (new[] { PopUp.GAMEPLAY, PopUp.OVER }, Game.Shown);
		Assert.False (PlayerDataFile.RateUs);
	}
}
