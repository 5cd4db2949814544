/*
 * Drives the game through Player scripts and checks its outside services: ads, offers, Tapjoy
 * currency, Play Games, sharing, phone dialogs and saving. Each test calls Game.Start, sometimes
 * with saved values as JSON, sends clicks, waits and callback messages through Player.Run, then
 * reads PlayerDataFile, screen labels and the shared Game.Log text. Static switches such as
 * QuestsClient.Choice, FB.Outcome and Phone.NetworkConnected set what a service answers, and each
 * is set back after use.
 */
using GoogleMobileAds.Api;
using GooglePlayGames;
using TapjoyUnity;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	[Fact]
	public void TheBannerShowsWhileMoreThanOnePopUpIsOpenAndALoadedInterstitialIsKeptUntilShown ()
	{
		Player player = Game.Start ();
		Assert.False (BannerView.Showing);
		player.Run ("click SettingsBtn", "wait 1");
		Assert.True (BannerView.Showing);
		player.Run ("click CloseBtn", "wait 1");
		Assert.False (BannerView.Showing);
		// A second request while the first ad is still unshown keeps the same object; only after
		// ShowInterstitial does a request replace it.
		AdsManager.RequestInterstitial ();
		InterstitialAd loaded = AdsManager.interstitial;
		AdsManager.RequestInterstitial ();
		Assert.Same (loaded, AdsManager.interstitial);
		AdsManager.ShowInterstitial ();
		AdsManager.RequestInterstitial ();
		Assert.NotSame (loaded, AdsManager.interstitial);
	}

	[Fact]
	public void CurrencyEarnedOnTapjoyIsAddedWithAToastAndHomeIsRefreshed ()
	{
		// Starting from 10 saved coins, the 30 earned on Tapjoy are collected on return to the
		// foreground: 10 + 30 = 40, shown on Home and in a toast.
		Player player = Game.Start ("{\"TOTAL_COINS\": 10}");
		Assert.True (Tapjoy.IsConnected);
		Tapjoy.EarnedCurrency = 30;
		player.Run ("background", "foreground");
		Assert.Equal (40, PlayerDataFile.TotalCoins);
		Assert.Equal ("40", Game.Label (PopUp.HOME, "Coins"));
		Assert.Contains ("[toast] You have been rewarded 30 coins", Game.Log.ToString ());
	}

	[Fact]
	public void AnOfferIsRecordedOnceAndPaysOnceWhenItsAppIsInstalled ()
	{
		Player player = Game.Start ();
		// The offer for app.two is recorded once: the second OpenURL, with 99, adds no package,
		// and the first amount, 25, is what is paid later.
		player.Run ("send AndroidCallbacks ProcessPurchase app.two", "send AndroidCallbacks OpenURL app.two#25#https://example.com/two", "send AndroidCallbacks OpenURL app.two#99#https://example.com/two");
		Assert.Contains ("[open url] https://example.com/two", Game.Log.ToString ());
		Assert.Equal (1, PlayerDataFile.PackageCount);
		player.Run ("send AndroidCallbacks appInstall app.two");
		Assert.Equal (0, PlayerDataFile.TotalCoins);
		player.Run ("install app.two");
		// An install callback before the real install pays nothing; a new Player after the install
		// then pays the 25 within two seconds, and a repeated callback adds nothing more.
		player = new Player ();
		player.Run ("wait 2");
		Assert.Equal (25, PlayerDataFile.TotalCoins);
		player.Run ("send AndroidCallbacks appInstall app.two");
		Assert.Equal (25, PlayerDataFile.TotalCoins);
	}

	[Fact]
	public void PlayGamesShowsTheLeaderboardAndQuestsWhoseClaimedRewardsAreAdded ()
	{
		Player player = Game.Start ();
		player.Run ("click LeaderBoardBtn");
		Assert.Contains ("[play games] leaderboard", Game.Log.ToString ());
		// Each AchievementsBtn click takes Choice as the quest result: reward 0 adds its count as
		// coins (10), reward 1 as sledges (2), and a result with no reward adds nothing, so the
		// totals stay 10 and 2.
		QuestsClient.Choice = "accept";
		player.Run ("click AchievementsBtn");
		Assert.Contains ("[play games] quest accepted", Game.Log.ToString ());
		QuestsClient.Choice = "{\"reward\":0,\"count\":10}";
		player.Run ("click AchievementsBtn");
		QuestsClient.Choice = "{\"reward\":1,\"count\":2}";
		player.Run ("click AchievementsBtn");
		QuestsClient.Choice = "{\"count\":7}";
		player.Run ("click AchievementsBtn");
		QuestsClient.Choice = null;
		Assert.Equal (10, PlayerDataFile.TotalCoins);
		Assert.Equal (2, PlayerDataFile.Sledges);
		Assert.Equal ("2", Game.Label (PopUp.HOME, "Sledges"));
		Assert.True (PlayGamesPlatform.Instance.Events.Counts[GPGSIds.event_session_count] > 0);
	}

	[Fact]
	public void ASharedScoreGrantsCoinsAndACancelledOrFailedShareNothing ()
	{
		Player player = Game.Start ();
		player.Run ("click PlayBtn");
		player.RunTo (80);
		player.Run ("wait 3.5", "click CloseBtn", "wait 1", "click FBShare");
		Assert.Equal (GameConstants.SHARE_REWARD, PlayerDataFile.TotalCoins);
		Assert.Contains ("[facebook] share: I scored : " + GamePlay.SESSION_SCORE, Game.Log.ToString ());
		// A cancelled or failed share leaves the total at the single reward.
		foreach (string outcome in new[] { "cancel", "error" }) {
			Facebook.Unity.FB.Outcome = outcome;
			player.Run ("click FBShare");
		}
		Facebook.Unity.FB.Outcome = "";
		Assert.Equal (GameConstants.SHARE_REWARD, PlayerDataFile.TotalCoins);
	}

	[Fact]
	public void ThePhonesDialogsAndQuestionsReachThePhoneAndItsQuitAnswerQuits ()
	{
		Player player = Game.Start ();
		AndroidInterface.ShowPopUp ("Hello");
		// Phone calls are logged as the method name with its arguments joined by underscores;
		// OnLater puts the quit question with OnQuit and OnQuitCancel as its callbacks.
		AndroidInterface.ShowAlertPopUpWithOneButton ("Title", "Text", "Ok", AndroidInterface.CallBacks.OnOkKeyNotEnough);
		AndroidInterface.instance.OnLater ();
		AndroidInterface.SendUserData ("id-1");
		string log = Game.Log.ToString ();
		Assert.Contains ("[phone] showAlert Hello", log);
		Assert.Contains ("[phone] showAlertDialogWithOneButton Title_Text_Ok_OnOkKeyNotEnough", log);
		Assert.Contains ("[phone] showAlertDialogWithTwoButtons Quit ?_Do you want to exit ?_Yes_No_OnQuit_OnQuitCancel", log);
		Assert.Contains ("[phone] sendUserReg activity id-1", log);
		Assert.Equal ("us", AndroidInterface.GetLocation ());
		Assert.True (AndroidInterface.IsNetworkAvailable (true));
		// With the network off the check returns false and shows the phone's alert.
		Phone.NetworkConnected = false;
		Assert.False (AndroidInterface.IsNetworkAvailable (true));
		Phone.NetworkConnected = true;
		Assert.Contains ("[phone] showAlert Network not available.", Game.Log.ToString ());
		player.Run ("send AndroidCallbacks OnQuit");
		Assert.False (player.Running);
	}

	[Fact]
	public void WhatIsSavedIsThereAtTheNextStart ()
	{
		Player player = Game.Start ("{\"TOTAL_COINS\": 350}");
		// From 350 coins a sledge is bought and upgraded, leaving 50, and effects are turned off;
		// PlayerPrefs.Reload and a new Player must read these back.
		player.Run ("click SledgeBtn", "wait 1", "click BuyBtn", "click UpgradeBtn", "click CloseBtn", "wait 1", "click SettingsBtn", "wait 1", "click SoundBtn");
		PlayerPrefs.Reload ();
		new Player ().Run ("wait 2");
		Assert.Contains ("[HOME] Coins=50 Sledges=1 HighScore=0", Player.Show ());
		Assert.Equal (1, PlayerDataFile.SledgesLvl);
		Assert.True (PlayerDataFile.IsSFXOff);
	}
}
