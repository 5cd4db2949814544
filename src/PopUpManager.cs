/*
 * Keeps a stack of open pop-ups through a single scene instance. Awake builds the lookup from the
 * inspector list. ShowPopUp pushes a pop-up onto the stack and activates it. HidePopUp removes it
 * either at once or when its hide animation finishes. All the static methods go through instance,
 * so they work only after Awake. A banner ad is shown while more than one pop-up is open and
 * hidden once one or none remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopUpManager : MonoBehaviour
{
	public static PopUpManager instance;
	public Dictionary<PopUp, PopUpData> dPopup;
	public PopUp CurrentPopUp;
	public List<PopUp> CurrentOverlayedPopUps;
	public PopUpData[] popUpList;
	
	private void Awake ()
	{
		instance = this;

		this.dPopup = new Dictionary<PopUp, PopUpData> ();
		this.CurrentOverlayedPopUps = new List<PopUp> ();
	
		for (int a = 0; a < popUpList.Length; a++) {
			PopUpData p = popUpList [a];
			// PopUpData is a struct, so p is a copy; the anim set here reaches the dictionary only
			// because that modified copy is what gets added. A repeated popUpType makes Add throw.
			p.anim = p.popUpBase.GetComponent<AbstractAnim> ();

			this.dPopup.Add (p.popUpType, p);
		}
	}
	
	[System.Serializable]
	public struct PopUpData
	{
		public PopUp popUpType;
		public PopUpBase popUpBase;
		public AbstractAnim anim;
	}
	
	private void Update ()
	{
		// Escape closes only the topmost pop-up, and only when it is one of these four kinds.
		if (Input.GetKeyDown (KeyCode.Escape) && CurrentOverlayedPopUps.Count > 0) {
			var curPop = CurrentOverlayedPopUps [CurrentOverlayedPopUps.Count - 1];
			if (curPop == PopUp.BOOST || 
				curPop == PopUp.QUIT ||
				curPop == PopUp.SETTINGS || 
				curPop == PopUp.SHOP) {
					HidePopUp (curPop, true, null, true);
			}
		}
	}

	public static PopUpBase ShowPopUp (PopUp popup, bool playAnim = true, System.Action callBack = null, object data = null)
	{
		// A pop-up that is already open is not shown or animated again and its callback is not
		// run, but the banner check and the return still happen.
		if (!instance.CurrentOverlayedPopUps.Contains (popup)) {
			GoogleAnalyticsV3.instance.LogScreen (popup.ToString ());

			instance.CurrentOverlayedPopUps.Add (popup);
			instance.dPopup [popup].popUpBase.gameObject.SetActive (true);
			instance.dPopup [popup].popUpBase.OnShow ();
		
			if (instance.dPopup [popup].anim != null && playAnim) {
				instance.dPopup [popup].anim.OnOpenAnimStart (delegate () {
					if (callBack != null) {
						callBack ();
					}
				});
			} else {
				if (callBack != null) {
					callBack ();
				}
			}
		}

		if (instance.CurrentOverlayedPopUps.Count > 1) {
			Debug.Log ("Here ************************************************");
			AdsManager.ShowBannerAd ();
		}
		return instance.dPopup [popup].popUpBase;
	}
	
	public static void HidePopUp (PopUp popup, bool playAnim = true, System.Action callBack = null, bool remove = true) 
	{
		if (instance.CurrentOverlayedPopUps.Contains (popup)) {
			// After an animated hide the pop-up is always removed, whatever remove says; the
			// remove flag matters only on the instant path.
			if (instance.dPopup [popup].anim != null && playAnim) {
				instance.dPopup [popup].anim.OnHideAnimStart (delegate () {
					HideCurrentPopUp (popup);
				
					if (callBack != null) {
						callBack ();
					}
				});
			} else {
				if (remove) {
					HideCurrentPopUp (popup);
				}
				if (callBack != null) {
					callBack ();
				}
			}
		}
	}
	
	public static void HidePopUp (PopUp popup, System.Action callBack)
	{
		HidePopUp (popup, true, callBack);
	}

	private static void HideCurrentPopUp (PopUp popup)
	{
		instance.CurrentOverlayedPopUps.Remove (popup);
		instance.dPopup [popup].popUpBase.OnHide ();
		instance.dPopup [popup].popUpBase.gameObject.SetActive (false);

		if (instance.CurrentOverlayedPopUps.Count <= 1) {
			Debug.Log (instance.CurrentOverlayedPopUps.Count + "Here ************************************************");
			AdsManager.HideBannerAd ();
		}
	}
	
	public static void HideAllPopUps (System.Action callBack = null) 
	{
		instance.StartCoroutine (ReversePopUps (callBack));
	}
	
	static IEnumerator ReversePopUps (System.Action callBack = null)
	{
		// From the top down: an animated hide removes its pop-up when it ends, which leaves the
		// indices below it in place.
		int i = instance.CurrentOverlayedPopUps.Count - 1;
		while ( i >= 0) {
			PopUp popup = instance.CurrentOverlayedPopUps [i];
			if (instance.dPopup.ContainsKey (popup)) {
				bool showNextPopUp = false;
				HidePopUp (popup, true, delegate() {
					showNextPopUp = true;
				}, false);
				// A bool is not a yield instruction, so the coroutine resumes on the next frame
				// with whatever showNextPopUp holds at that point.
				yield return showNextPopUp;
			}
			i --;
		}

		// Cleared here because un-animated hides above pass remove as false and leave their
		// entries in the list.
		instance.CurrentOverlayedPopUps.Clear ();

		if (callBack != null) {
			callBack ();
		}
	}
}
