/*
 * Switches between full screens one at a time. Awake registers each inspector entry in the static
 * screens table and shows any that start active. ShowScreen hides the current screen first,
 * waiting for its hide animation if it has one. It then activates and shows the next screen and
 * runs the callback after that screen's open animation. currentScreen and screenState are static
 * and shared.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenManager : MonoBehaviour
{
	public static Dictionary<ScreenEnum, ScreenData> screens;
	public static ScreenEnum currentScreen;
	

	
	public ScreenData[] screenList;
	
	static ScreenManager ()
	{
		screens = new Dictionary<ScreenEnum, ScreenData> ();
	}
	
	private void Awake ()
	{
		for (int a = 0; a < screenList.Length; a++) {
			ScreenData s = screenList [a];
			// ScreenData is a struct copy; assigning by index stores the updated copy and lets a
			// repeated screenEnum replace the earlier entry.
			s.anim = s.ascreen.GetComponent<AbstractAnim> ();
			screens [s.screenEnum] = s;
			
			if (s.ascreen.gameObject.activeSelf) {
				ShowScreen (s.screenEnum, null, null, true);
			}
		}
	}
	
	[System.Serializable]
	public struct ScreenData
	{
		public ScreenEnum screenEnum;
		public AbstractScreen ascreen;
		public AbstractAnim anim;
	}

	public static ScreenState screenState;
	
	private void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
		}
	}
	
	public static AbstractScreen ShowScreen (ScreenEnum screen, object optionalData = null, System.Action callBack = null, bool showAnim = true)
	{
		AbstractScreen ascreen = screens [screen].ascreen;
		
		return EnableNewScreen (screen, optionalData, callBack, showAnim);
	}

	
	private static AbstractScreen EnableNewScreen (ScreenEnum screen, object optionalData, System.Action callBack, bool showAnim)
	{
		// The hide step is skipped only while currentScreen equals INVALID.
		if (currentScreen != ScreenEnum.INVALID) {
			if (screens [currentScreen].anim != null && showAnim) {
				screens [currentScreen].anim.OnHideAnimStart (delegate() {								
					HideCurrentScreen ();
		
					ShowNextScreen (screen, optionalData, callBack, showAnim);
				});
			} else {
				HideCurrentScreen ();

				ShowNextScreen (screen, optionalData, callBack, showAnim);
			}
		} else {
			
			ShowNextScreen (screen, optionalData, callBack, showAnim);
		}
		
		// Returned at once, even when the switch is still waiting on a hide animation and OnShow
		// has not run yet.
		return screens [screen].ascreen;
	}
	
	/// <summary>
	/// Must run before currentScreen changes, since EnableScreenObjects acts on currentScreen.
	/// </summary>
	private static void HideCurrentScreen ()
	{
		screens [currentScreen].ascreen.OnHide ();
		EnableScreenObjects (false);
		screenState = ScreenState.HIDDEN;
	}
	
	private static void ShowNextScreen (ScreenEnum screen, object optionalData, System.Action callBack, bool showAnim)
	{
		currentScreen = screen;			
		
		EnableScreenObjects (true);
		screens [currentScreen].ascreen.OnShow (optionalData);
		
		// screenState becomes SHOWN only when the open animation ends, or at once if there is no
		// animation.
		if (screens [currentScreen].anim != null && showAnim) {				
			screens [currentScreen].anim.OnOpenAnimStart (delegate() {
				screenState = ScreenState.SHOWN;
				
				if (callBack != null) {
					callBack ();
				}
			});
		} else {
			screenState = ScreenState.SHOWN;

			if (callBack != null) {
				callBack ();
			}
		}
	}
	
	
	
	private static void EnableScreenObjects (bool flag)
	{		
		screens [currentScreen].ascreen.gameObject.SetActive (flag);
	}
}
