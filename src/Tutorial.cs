/*
 * Tutorial popup: any button click turns the tutorial off, sets the player to RUNNING and swaps
 * this popup for the gameplay one; showing it logs a Play Games event when the player is logged
 * in.
 */
using UnityEngine;

public class Tutorial : PopUpBase {

	//User Input
	public override void OnButtonClick (GameObject btnGamObject)
	{
		GameConstants.ShowTutorial = false;
		PlayerMovement.instance.ChangeState(GameState.RUNNING);

		PopUpManager.ShowPopUp(PopUp.GAMEPLAY, true);
		PopUpManager.HidePopUp(PopUp.TUTORIAL);

	}
	#region implemented abstract members of PopUpBase

	public override void OnShow ()
	{
		if(AndroidInterface.IsLoggedIn)
			GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent (
				"YOUR_TUTORIAL_SHOWN_EVENT_ID", 1);

	}

	public override void OnHide ()
	{
		
	}

	#endregion
}
