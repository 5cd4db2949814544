/*
 * Offers three ways to keep a run going: paying coins, an offer wall limited to listed countries,
 * or watching an ad. The ad path shows a loaded Google Mobile Ads interstitial when one is ready
 * and otherwise falls back to a Unity Ads video. Closing the interstitial or finishing the video
 * hides the panel and resumes play through PlayerMovement. Declining hides the panel and shows
 * either the rating prompt or the game-over panel. An interstitial is requested on start and again
 * on every hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;
using GoogleMobileAds.Api;
using GooglePlayGames;

public class Continue : PopUpBase {
	public Text continueCoinLbl;
	public GameObject continueGO;
	/// <summary>
	/// Set when the offer wall opens and cleared on show and hide. Because it is static, it can be
	/// read without a reference to this panel.
	/// </summary>
	public static bool continueRequest;
	public InterstitialAd interstitial;
	/// <summary>
	/// Set when the player asks for a video continue. It is cleared on hide.
	/// </summary>
	bool videoRequest;

	public override void Start ()
	{
		RequestInterstitial ();
	}

	public override void OnButtonClick (GameObject btnGamObject)
	{
		if (btnGamObject.name == "2_Cont_Btn") {
			// Each listed code is lowercased before the comparison, so a match needs the reported
			// location to be lowercase too.
			if (Array.Exists (GameConstants.COUNTRY_CODES, (item) => {
				if (item.ToLower () == AndroidInterface.GetLocation ())
					return true;
				return false;
			})) {
				continueRequest = true;
				AndroidInterface.instance.StartOfferWall ();
			} else {
				GCM.ShowToast ("Sorry no Offers available at your place.");
			}
		} else if (btnGamObject.name == "3_Cont_Btn") {
			videoRequest = true;
			ShowInterstitial ();
		} else {


			// Both the coin continue and declining act only once the hide finishes, inside this
			// callback.
			PopUpManager.HidePopUp (PopUp.CONTINUE, () => {
				if (btnGamObject.name == "1_Cont_Btn") {
					PlayerDataFile.TotalCoins -= GameConstants.CONTINUE_COINS;
					PlayerMovement.instance.ContinueGame ();

					if (AndroidInterface.IsLoggedIn)
						PlayGamesPlatform.Instance.Events.IncrementEvent("CgkIw4vx16YOEAIQGw", 1);

				} else {
					// While rating is still wanted, the prompt appears when the countdown reaches
					// zero, and the countdown is then reset; every other decline decrements it.
					// With a RATE_COUNT of 3, three declines after a reset show game over and the
					// fourth shows the prompt.
					if (PlayerDataFile.RateUs && PlayerDataFile.RateCount <= 0) {
						PopUpManager.ShowPopUp (PopUp.RATE);
						PlayerDataFile.RateCount = GameConstants.RATE_COUNT;
					} else {
						if (PlayerDataFile.RateUs) {
							--PlayerDataFile.RateCount;
						}
						PopUpManager.ShowPopUp (PopUp.OVER);
					}

				}
			});

		}
	
	}

	public override void OnShow ()
	{
        continueRequest = false;
        continueCoinLbl.text = GameConstants.CONTINUE_COINS.ToString ();
		// The coin option is hidden unless the balance covers the price, which is why the coin
		// button's branch subtracts without checking.
		continueGO.SetActive (PlayerDataFile.TotalCoins >= GameConstants.CONTINUE_COINS);
	}

	public override void OnHide ()
	{
		continueRequest = false;
		videoRequest = false;
		// Prepares an interstitial ahead of the panel's next appearance.
		RequestInterstitial ();
	}


	//Video Ads Usage

	public void ShowAd (string zone = "")
	{
		// An empty zone becomes null, so Unity Ads uses its default placement.
		if (String.Equals (zone, string.Empty))
			zone = null;

		ShowOptions options = new ShowOptions ();
		options.resultCallback = AdCallbackhandler; 

		// When no video is ready, nothing is shown and the result callback does not run, so the
		// panel stays open.
		if (Advertisement.IsReady (zone)) {
			Advertisement.Show (zone, options);
		}	
	}

	void AdCallbackhandler (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			{
				// Only a finished video resumes the run. Skipped and failed videos both lead to
				// the game-over panel.
				PopUpManager.HidePopUp (PopUp.CONTINUE, () => {
					PlayerMovement.instance.ContinueGame ();
					if (AndroidInterface.IsLoggedIn)
						PlayGamesPlatform.Instance.Events.IncrementEvent("CgkIw4vx16YOEAIQGg", 1);
				});
				GCM.ShowToast ("Continue");
                Debug.Log("Ad Finished. Rewarding player...");
			} 
			break;
		case ShowResult.Skipped:
			{
				PopUpManager.HidePopUp (PopUp.CONTINUE, () => {
					PopUpManager.ShowPopUp (PopUp.OVER);
				});
				GCM.ShowToast ("Video Skipped");
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
			} 
			break;
		case ShowResult.Failed:
			{
				PopUpManager.HidePopUp (PopUp.CONTINUE, () => {
					PopUpManager.ShowPopUp (PopUp.OVER);
				});
				GCM.ShowToast ("Video Failed");
                Debug.Log("I swear this has never happened to me before");
			} 
			break;
		}
	}

	private IEnumerator WaitForAd ()
	{
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		yield return null;

		while (Advertisement.isShowing)
			yield return null;

		Time.timeScale = currentTimeScale;
	}


    // Video Ads Usage Ended



    // Interstitial Ads / ADMOB



    public void RequestInterstitial ()
	{

		// A new ad is built only when none exists or the current one is not loaded, so a loaded ad
		// is kept.
		if(interstitial == null || !interstitial.IsLoaded ()){
			string adUnitId = "ca-app-pub-0000000000000000/0000000000";
			// The old ad is destroyed before it is replaced, which frees its native resources.
			if (interstitial != null)
				interstitial.Destroy ();
            interstitial = new InterstitialAd (adUnitId);

			AdRequest request = new AdRequest.Builder().Build();
			// Register for ad events.
			interstitial.OnAdClosed += Interstitial_OnAdClosed;
			interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
			interstitial.LoadAd(request);
		}
		
	}

	public void ShowInterstitial ()
	{
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		} else {
			ShowAd();
		}
	}

	/// <summary>
	/// A failed load also falls back to a Unity Ads video, but only when the player asked for one.
	/// </summary>
	void Interstitial_OnAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
	{
		GCM.ShowToast ("Failed to load Video");
		if (videoRequest)
			ShowAd();
	}

	void Interstitial_OnAdClosed (object sender, System.EventArgs e)
	{
		// A closed interstitial resumes the run the same way a finished video does.
		PopUpManager.HidePopUp (PopUp.CONTINUE, () => {
			PlayerMovement.instance.ContinueGame ();

			if (AndroidInterface.IsLoggedIn)
				PlayGamesPlatform.Instance.Events.IncrementEvent("CgkIw4vx16YOEAIQGg", 1);

		});


		GCM.ShowToast ("Continue");
	}

}
