/*
 * Handles the ad-removal prompt. LaterBtn starts purchase 0 unless ads are already disabled, and
 * any other button hides the prompt, after which ShowBtn shows an interstitial.
 */
using GooglePlayGames;
using UnityEngine;

public class NoAds : PopUpBase {



	public override void OnButtonClick (GameObject btnGamObject)
	{
		if (btnGamObject.name == "LaterBtn") {

			if (GameConstants.AdsDisabled)
				GCM.ShowToast ("Ads Disabled");
			else
				AndroidInterface.instance.Purchase(0);

		}else
		{
			PopUpManager.HidePopUp (PopUp.NO_ADS, () => {
				if(btnGamObject.name == "ShowBtn")
				{
					if (AndroidInterface.IsLoggedIn)
						PlayGamesPlatform.Instance.Events.IncrementEvent("CgkIw4vx16YOEAIQHQ", 1);
					AdsManager.ShowInterstitial();
				}
			});
		}
	}

	public override void OnShow ()
	{
	}

	public override void OnHide ()
	{
	}
}
