/*
 * Shows the game-over results from GamePlay's session values and reports them to Google Play Games
 * events when the player is logged in. It also lets the player share, go home or restart. Home and
 * restart change the game state only after the panel has hidden.
 */
using System;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

public class Over : PopUpBase
{
	public Text scoreLbl;
	public Text coinLbl;
	public Text doorsLbl;

	public override void OnButtonClick (GameObject btnGamObject)
	{

		if (btnGamObject.name == "FBShare") {
			
			FB.ShareLink (new Uri ("https://play.google.com/store/apps/details?id=com.jaldero.snowadventure"), "Ice Adventure", ("I scored : " + GamePlay.SESSION_SCORE.ToString() + ", can you beat me?"), null, ShareCallback);
		} else {
			
			PopUpManager.HidePopUp (PopUp.OVER, () => {
				if (btnGamObject.name == "HomeBtn") {
					PlayerMovement.instance.ChangeState (GameState.NONE);
				} else if (btnGamObject.name == "RestartBtn") {
					PlayerMovement.instance.ChangeState (GameState.RESTART);
				}
			});
		}

	}

	//FOR FACEBOOK shares
	void ShareCallback (IShareResult result)
	{
		// A cancelled share or one with an error earns nothing. Any other result adds SHARE_REWARD
		// coins, refreshes the menu totals and shows a toast.
		if (result.Cancelled || !string.IsNullOrEmpty (result.Error)) {
			Debug.Log ("ShareLink Error: " + result.Error);
		} else {
			PlayerDataFile.TotalCoins += GameConstants.SHARE_REWARD;
			Home.instance.OnShow();
			GCM.ShowToast("You got 100 coins");

			if (AndroidInterface.IsLoggedIn)
				PlayGamesPlatform.Instance.Events.IncrementEvent("CgkIw4vx16YOEAIQHw", 1);

			if (!string.IsNullOrEmpty (result.PostId))
				Debug.Log (result.PostId);
			else
				Debug.Log ("ShareLink success!");
		}
	}

	public override void OnShow ()
	{
		scoreLbl.text = GamePlay.SESSION_SCORE.ToString ();
		coinLbl.text = GamePlay.SESSION_COINS.ToString ();
		doorsLbl.text = GamePlay.SESSION_DOORS.ToString ();

		if (AndroidInterface.IsLoggedIn) {
			// The session values are cast to uint for the increments. Each showing of this panel
			// adds the whole run's totals to the events.
			PlayGamesPlatform.Instance.Events.IncrementEvent ("CgkIw4vx16YOEAIQDg", (uint)GamePlay.SESSION_SCORE);
			PlayGamesPlatform.Instance.Events.IncrementEvent ("CgkIw4vx16YOEAIQDw", (uint)GamePlay.SESSION_COINS);
			PlayGamesPlatform.Instance.Events.IncrementEvent ("CgkIw4vx16YOEAIQDQ", (uint)GamePlay.SESSION_CHERRIES);
			PlayGamesPlatform.Instance.Events.IncrementEvent ("CgkIw4vx16YOEAIQCQ", (uint)GamePlay.SESSION_DOORS);
		}
	}

	public override void OnHide ()
	{
	}

}
