/*
 * Pause menu that resumes, leaves or restarts the run and toggles the saved sound and music flags.
 * Each toggle flips its flag and then redraws both on/off icon pairs from the stored values.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : PopUpBase
{
    public GameObject sfxOnState;
    public GameObject musicOnState;
    public GameObject sfxOffState;
    public GameObject musicOfFState;

    public override void OnButtonClick(GameObject btnGamObject)
    {
		if (btnGamObject.name == "PlayBtn") {
			// The time scale goes back to 1 before the hide, and the state change waits for the
			// hide callback.
			Time.timeScale = 1;
			PopUpManager.HidePopUp (PopUp.PAUSE, () => {
				PlayerMovement.instance.ChangeState (GameState.RUNNING);
			});
        } else if (btnGamObject.name == "HomeBtn")
        {
            // Unlike restart, Home hides no popups here; it only sets the state.
            PlayerMovement.instance.ChangeState(GameState.NONE);

        }
        else if (btnGamObject.name == "RestartBtn")
        {
			// All popups are hidden before the restart state is set.
			PopUpManager.HideAllPopUps (() => {
				PlayerMovement.instance.ChangeState (GameState.RESTART);
			});
        } else if(btnGamObject.name =="SoundBtn")
        {
            PlayerDataFile.IsSFXOff = !PlayerDataFile.IsSFXOff;
            SetOnOffBtns();
        }else if(btnGamObject.name =="MusicBtn")
        {
            PlayerDataFile.IsMusicOff = !PlayerDataFile.IsMusicOff;
            SetOnOffBtns();
        }
    }

    public override void OnShow()
    {
		SetOnOffBtns ();
    }

    void SetOnOffBtns()
    {
        sfxOffState.SetActive(PlayerDataFile.IsSFXOff);
        sfxOnState.SetActive(!PlayerDataFile.IsSFXOff);

        musicOfFState.SetActive(PlayerDataFile.IsMusicOff);
        musicOnState.SetActive(!PlayerDataFile.IsMusicOff);
    }

    public override void OnHide()
    {
    }
}
