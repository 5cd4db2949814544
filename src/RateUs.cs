/*
 * Rating prompt in which NeverBtn and RateBtn both stop future prompts and RateBtn also opens the
 * store page. Every button ends by hiding this prompt and showing game over.
 */
using UnityEngine;

public class RateUs : PopUpBase
{
	public override void OnButtonClick (GameObject btnGamObject)
	{
		if (btnGamObject.name == "NeverBtn") {
			PlayerDataFile.RateUs = false;
		} else if (btnGamObject.name == "RateBtn") {
			PlayerDataFile.RateUs = false; 
			Application.OpenURL("market://details?id=com.jaldero.snowadventure");
		} 
		PopUpManager.HidePopUp (PopUp.RATE, () => {
			PopUpManager.ShowPopUp (PopUp.OVER);
		});
	}

	public override void OnShow ()
	{
	}

	public override void OnHide ()
	{
	}
}
