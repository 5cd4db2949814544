/*
 * Drives the settings, shop and boost screens through Player clicks and checks coins, flags and
 * labels afterward. Buy delivers a completed consumable purchase straight to ProcessPurchase,
 * while a shop click alone ends in a logged "Purchase failed" and pays nothing. Together they
 * separate asking to buy from being paid. Advertisement.Result and Phone.Country choose the
 * outcome of the next video or country check.
 */
using System;
using GooglePlayGames;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
	static void Buy (string id) => AndroidInterface.instance.ProcessPurchase (new PurchaseEventArgs (new Product (new ProductDefinition (id, id, ProductType.Consumable))));

	[Fact]
	public void SettingsSwitchMusicAndEffectsTakeTheTutorialToggleAndStartTheNoAdsPurchase ()
	{
		Player player = Game.Start ();
		// Music and effects each go off in both the saved flag and the mute state; TutorialBtn
		// turns ShowTutorial on.
		player.Run ("click SettingsBtn", "wait 1", "click MusicBtn", "click SoundBtn", "click TutorialBtn");
		Assert.True (PlayerDataFile.IsMusicOff && GamePlayMusic.IsMute && PlayerDataFile.IsSFXOff && GamePlaySounds.IsMute);
		Assert.True (GameObject.Find ("PopUps/SETTINGS/MusicOff").activeSelf);
		Assert.True (GameConstants.ShowTutorial);
		// A second MusicBtn click unmutes and plays the music; DisableAdsBtn asks for coins_1,
		// which fails and leaves ads on.
		player.Run ("click MusicBtn", "click DisableAdsBtn");
		Assert.False (GamePlayMusic.IsMute);
		Assert.True (GameObject.Find ("Sounds(Clone)").GetComponent<AudioSource> ().isPlaying);
		Assert.Contains ("Purchase failed: coins_1", Game.Log.ToString ());
		Assert.False (GameConstants.AdsDisabled);
	}

	[Fact]
	public void ShopPacksShowPricesAndOnlyACompletedPurchaseGrantsCoins ()
	{
		Player player = Game.Start ();
		player.Run ("click CoinsBtn", "wait 1");
		// Pack (1) costs $3 for 500 coins; clicking packs (1) and (4) asks for coins_3 and
		// coins_6, and neither pays.
		Assert.Equal ("$3", Game.Label (PopUp.SHOP, "1_InfoBase (1)/Price"));
		Assert.Equal ("500 coins", Game.Label (PopUp.SHOP, "1_InfoBase (1)/Coins"));
		player.Run ("click 1_InfoBase (1)", "click 1_InfoBase (4)");
		Assert.Equal (0, PlayerDataFile.TotalCoins);
		Assert.Contains ("Purchase failed: coins_3", Game.Log.ToString ());
		Assert.Contains ("Purchase failed: coins_6", Game.Log.ToString ());
		// A completed coins_3 purchase adds INAPP_COINS[1], shown on Home as 500.
		Buy ("coins_3");
		Assert.Equal (GameConstants.INAPP_COINS[1], PlayerDataFile.TotalCoins);
		Assert.Equal ("500", Game.Label (PopUp.HOME, "Coins"));
	}

	[Fact]
	public void AFinishedVideoGrantsCoinsAndASkippedOneOnlyAToast ()
	{
		Player player = Game.Start ();
		player.Run ("click CoinsBtn", "wait 1", "click VideoBtn");
		Assert.Equal (GameConstants.VIDEO_REWAD, PlayerDataFile.TotalCoins);
		Advertisement.Result = ShowResult.Skipped;
		player.Run ("click VideoBtn");
		Assert.Equal (GameConstants.VIDEO_REWAD, PlayerDataFile.TotalCoins);
		Assert.Contains ("[toast] No Coins awarded, video skipped", Game.Log.ToString ());
	}

	[Fact]
	public void TheFreeBonusIsGivenOnceEveryFourHoursWithACountDownAndANotification ()
	{
		Player player = Game.Start ();
		player.Run ("click CoinsBtn", "wait 1");
		Assert.Equal ("Collect 50", Game.Label (PopUp.SHOP, "FreeBtn/Label"));
		// The second click pays nothing: the label counts down from 03:59 and a notification is
		// set for 14400 s, four hours.
		player.Run ("click FreeBtn", "wait 1", "click FreeBtn");
		Assert.Equal (GameConstants.DAILY_REWARD, PlayerDataFile.TotalCoins);
		Assert.StartsWith ("03:59:", Game.Label (PopUp.SHOP, "FreeBtn/Label"));
		Assert.Contains ("[notification] #1 in 14400 s", Game.Log.ToString ());
		// Moving the last session five hours back, past the wait, brings the offer back within 0.1
		// s.
		PlayerDataFile.LastSessionTime = DateTime.Now.AddHours (-5);
		player.Run ("wait 0.1");
		Assert.Equal ("Collect 50", Game.Label (PopUp.SHOP, "FreeBtn/Label"));
	}

	[Fact]
	public void OfferBtnOpensThePhonesWallInAListedCountryElseATapjoyPlacement ()
	{
		Player player = Game.Start ();
		player.Run ("click CoinsBtn", "wait 1", "click OfferBtn", "click OfferBtn");
		// Splitting gives one more piece than there are matches, so this counts two placements.
		Assert.Equal (2, Game.Log.ToString ().Split ("[tapjoy] placement InsufficientCurrency shown").Length - 1);
		Phone.Country = "IN";
		player.Run ("click OfferBtn");
		Assert.Contains ("[phone] offer wall opened", Game.Log.ToString ());
	}

	[Fact]
	public void BoostBuysAndUpgradesSledgesOnlyWithEnoughCoinsAndNotPastTheLastLevel ()
	{
		Player player = Game.Start ("{\"TOTAL_COINS\": 350}");
		// 350 coins buy one sledge and one upgrade, leaving 50; the next upgrade costs 500, and
		// since GameObject.Find finds only active objects, Bar2 is lit and Bar3 is not.
		player.Run ("click SledgeBtn", "wait 1", "click BuyBtn");
		Assert.Equal (1, PlayerDataFile.Sledges);
		Assert.Equal ("You have : 1", Game.Label (PopUp.BOOST, "SledgeCount"));
		player.Run ("click UpgradeBtn");
		Assert.Equal (1, PlayerDataFile.SledgesLvl);
		Assert.Equal (50, PlayerDataFile.TotalCoins);
		Assert.Equal ("500", Game.Label (PopUp.BOOST, "UpgradeCost"));
		Assert.True (GameObject.Find ("PopUps/BOOST/Levels/Bar2").activeSelf);
		Assert.False (GameObject.Find ("PopUps/BOOST/Levels/Bar3") != null);
		// With 50 coins neither a second sledge nor a second upgrade goes through.
		player.Run ("click BuyBtn", "click UpgradeBtn");
		Assert.Equal (1, PlayerDataFile.Sledges);
		Assert.Equal (1, PlayerDataFile.SledgesLvl);
		Assert.Equal ("50", Game.Label (PopUp.HOME, "Coins"));
		Assert.Equal ("1", Game.Label (PopUp.HOME, "Sledges"));
		// At level 4 even 20000 coins buy no upgrade.
		PlayerDataFile.SledgesLvl = 4;
		PlayerDataFile.TotalCoins = 20000;
		player.Run ("click UpgradeBtn");
		Assert.Equal (4, PlayerDataFile.SledgesLvl);
		Assert.Equal (20000, PlayerDataFile.TotalCoins);
	}

	[Fact]
	public void ACompletedNoAdsPurchaseTurnsAdsOffAndStartsAWaitingRestart ()
	{
		Player player = Game.Start ();
		// Restarting from pause shows the no-ads offer over Home; play resumes only once a
		// completed coins_1 purchase turns ads off.
		player.Run ("click PlayBtn", "wait 0.5", "click PauseBtn", "wait 1", "click RestartBtn", "wait 1");
		Assert.Equal (new[] { PopUp.NO_ADS, PopUp.HOME }, Game.Shown);
		player.Run ("click LaterBtn");
		Assert.Contains ("Purchase failed: coins_1", Game.Log.ToString ());
		Buy ("coins_1");
		player.Run ("wait 1");
		Assert.True (GameConstants.AdsDisabled);
		Assert.Equal (new[] { PopUp.GAMEPLAY }, Game.Shown);
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
	}
}
