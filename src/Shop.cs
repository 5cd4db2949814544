/*
 * Shop popup that fills in-app purchase labels, routes button clicks to purchases, offer walls and
 * rewarded video, and runs a daily free-coin timer. OnShow decides from
 * PlayerDataFile.LastSessionTime whether the free reward is ready; if not, it sets startTimer and
 * Update redraws a countdown each frame until the wait ends. Collecting resets LastSessionTime and
 * restarts the timer, and a finished video grants coins through AdCallbackhandler.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.Advertisements;

public class Shop : PopUpBase {

    /// <summary>
    /// True while the free reward is still locked; it gates both the Update countdown and the
    /// FreeBtn branch.
    /// </summary>
    private bool startTimer;	
    public Text freeBtnLbl;

    private TimeSpan dailyTime;

    public Text[] inAppCostLbls;
    public Text[] inAppCoinsLbls;
    //User Input
    public override void OnShow ()
	{
        // Labels are filled by the same index as INAPP_COINS, so INAPP_COSTS and both label arrays
        // need at least as many entries.
        int i = 0;
        foreach (int c in GameConstants.INAPP_COINS)
        {
            inAppCostLbls[i].text = "$" + GameConstants.INAPP_COSTS[i].ToString();
            inAppCoinsLbls[i].text = c.ToString() + " coins";
            i++;
        }

            dailyTime = TimeSpan.FromHours (GameConstants.DAILY_REWARD_TIME);
			
			// Hours on the local clock since the last collection; with DAILY_REWARD_TIME 24, a
			// collection 25 hours ago makes the reward ready.
			if(DateTime.Now.Subtract(PlayerDataFile.LastSessionTime).TotalHours >= GameConstants.DAILY_REWARD_TIME)
			{
				freeBtnLbl.text = "Collect "+GameConstants.DAILY_REWARD;
				startTimer = false;
			}
			else
			{
				startTimer = true;

			}

		

	}

	

	public override void OnHide ()
	{
		startTimer = false;
	}

	public override void OnButtonClick (GameObject btnGamObject)
	{
        if (btnGamObject.name == "1_InfoBase")
        {
            AndroidInterface.instance.Purchase(1);
        }
        else if (btnGamObject.name == "1_InfoBase (1)")
        {
            AndroidInterface.instance.Purchase(2);
        }
        else if (btnGamObject.name == "1_InfoBase (2)")
        {
            AndroidInterface.instance.Purchase(3);
        }
        else if (btnGamObject.name == "1_InfoBase (3)")
        {
            AndroidInterface.instance.Purchase(4);
        }
        else if (btnGamObject.name == "1_InfoBase (4)")
        {
            AndroidInterface.instance.Purchase(5);
        }
        else
        if (btnGamObject.name=="SettingsBtn")
			PopUpManager.ShowPopUp(PopUp.SETTINGS, true);
		else if(btnGamObject.name == "CoinsBtn")
            PopUpManager.ShowPopUp(PopUp.SHOP, true);

        else if (btnGamObject.name== "OfferBtn")
        {
			// Lowercased country codes are matched against AndroidInterface.GetLocation; a match
			// opens the native offer wall, and any other location opens the AdsManager one.
			if(Array.Exists(GameConstants.COUNTRY_CODES, item => {if(item.ToLower() == AndroidInterface.GetLocation()){return true;}else return false; }))
			{
			
				AndroidInterface.instance.StartOfferWall ();
			}
			else
            {
                AdsManager.RequestOfferWall();
            }
        }

        else if (btnGamObject.name== "VideoBtn")
            ShowAd();
        else
        if (btnGamObject.name == "FreeBtn" && !startTimer)
        {
            if(AndroidInterface.IsLoggedIn)
                GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent (
                    "YOUR_DAILY_BONUS_EVENT_ID", 1);
                // Runs whether or not the player is logged in; the if above guards only the event
                // increment.
                PlayerDataFile.TotalCoins += GameConstants.DAILY_REWARD;
				PlayerDataFile.LastSessionTime = DateTime.Now;
				startTimer = true;
				Home.instance.OnShow();

				// Schedules the reminder for when the wait ends, e.g. 24 hours gives 86400
				// seconds.
				LocalNotification.SendNotification (1, GameConstants.DAILY_REWARD_TIME * 3600 * 1L, "BONUS", "Collect Your Bonus",
					new Color32 (0xff, 0x44, 0x44, 255), true, true, true, "",
					LocalNotification.NotificationExecuteMode.Exact
				);
		}
	}
	


	void Update()
	{
		if(startTimer)
		{
			TimeSpan r = DateTime.Now.Subtract(PlayerDataFile.LastSessionTime);
			if(r.TotalHours >= GameConstants.DAILY_REWARD_TIME)
			{
				freeBtnLbl.text = "Collect "+GameConstants.DAILY_REWARD;
				startTimer = false;
			}
			else
			{
				// Remaining time is dailyTime minus elapsed, with the fractional seconds cut at
				// the dot, e.g. 24h minus 3:15:20.5 shows 20:44:39.
				string s = dailyTime.Subtract(r).ToString().Split('.')[0];
				freeBtnLbl.text = s;
			}
		}
	}

	

	public void Close()
	{
        PopUpManager.HidePopUp(PopUp.SHOP);
	}

	public void ShowAd(string zone = "")
	{
		// An empty zone becomes null so Advertisement uses its default placement; if no ad is
		// ready, nothing is shown and no reward follows.
		if(zone == string.Empty)
			zone = null;
		// this is how you show the rewarded video ad
		var options = new ShowOptions { resultCallback = AdCallbackhandler };
		if (Advertisement.IsReady(zone)) 
			Advertisement.Show(zone, options);
	}

	/// <summary> 
	/// invoked once a video ad finishes. You should reward the player in the appropriate onFinish manner
	/// </summary>
	void AdCallbackhandler( ShowResult result )
	{
		switch (result) {
		// Only a finished video grants VIDEO_REWAD coins and refreshes Home; skipped or failed
		// results only show a toast.
		case ShowResult.Finished:
            PlayerDataFile.TotalCoins += GameConstants.VIDEO_REWAD;
			GCM.ShowToast(GameConstants.VIDEO_REWAD+" coins awarded");
            if (AndroidInterface.IsLoggedIn)
                GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent (
                    "YOUR_WATCH_VIDEO_EVENT_ID", 1);
			Home.instance.OnShow();

			Debug.Log ("Ad Finished. Rewarding player...");
			break;
		case ShowResult.Skipped:
			GCM.ShowToast("No Coins awarded, video skipped");
			Debug.Log ("Ad skipped. Son, I am dissapointed in you");
			break;
		case ShowResult.Failed:
			GCM.ShowToast("No Coins awarded, video failed");
			Debug.Log ("I swear this has never happened to me before");
			break;
		}
	}

	private IEnumerator WaitForAd()
	{
		
		// Pauses game time while an ad is showing, checking once per frame after the first, then
		// restores the earlier time scale.
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		yield return null;
		
		while (Advertisement.isShowing)
			yield return null;
		
		Time.timeScale = currentTimeScale;
	}
	
}
