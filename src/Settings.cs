/*
 * Settings panel with the same sound and music toggles as the pause menu, plus a tutorial switch
 * and a purchase button. OnShow copies the stored tutorial flag into the toggle and redraws the
 * on/off icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : PopUpBase
{
	public GameObject sfxOnState;
	public GameObject musicOnState;
	public GameObject sfxOffState;
	public GameObject musicOfFState;
	public Toggle toggle;

	public override void OnButtonClick (GameObject btnGamObject)
	{
		if (btnGamObject.name == "MusicBtn") {
			PlayerDataFile.IsMusicOff = !PlayerDataFile.IsMusicOff;
			SetOnOffBtns ();
		}
		else if (btnGamObject.name == "TutorialBtn") {
			print("hERE " + toggle.isOn);
			// Copies the toggle's current state into the tutorial flag that the menu's Play button
			// checks.
			GameConstants.ShowTutorial = toggle.isOn;
		}
		else if(btnGamObject.name == "DisableAdsBtn")
		{
			AndroidInterface.instance.Purchase(0);
		}
		else if (btnGamObject.name == "SoundBtn") {
			PlayerDataFile.IsSFXOff = !PlayerDataFile.IsSFXOff;
			SetOnOffBtns ();
		}
	}

	public override void OnShow ()
	{
		toggle.isOn =  GameConstants.ShowTutorial;
		SetOnOffBtns ();
	}

	void SetOnOffBtns ()
	{
		sfxOffState.SetActive (PlayerDataFile.IsSFXOff);
        sfxOnState.SetActive (!PlayerDataFile.IsSFXOff);
		 
		musicOfFState.SetActive (PlayerDataFile.IsMusicOff);
		musicOnState.SetActive (!PlayerDataFile.IsMusicOff);
	}
	public void Close()
	{
		PopUpManager.HidePopUp(PopUp.SETTINGS);
	}

	public override void OnHide ()
	{
	}
}
