/*
 * Confirms leaving the app: YesBtn quits, NoBtn closes the prompt, and other buttons do nothing.
 */
using UnityEngine;

public class Quit : PopUpBase {

	

	public override void OnButtonClick (GameObject btnGamObject)
	{
		if (btnGamObject.name == "YesBtn") {
			Application.Quit ();
		} else if (btnGamObject.name == "NoBtn") {
			PopUpManager.HidePopUp (PopUp.QUIT);
		}
	}

	public override void OnShow ()
	{

	}

	public override void OnHide ()
	{
	}
}
