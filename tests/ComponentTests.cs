/*
 * Checks single game components, either on the scene that Game.Start loads or on bare objects:
 * pop-up callbacks, TranslateGO, Timer, UILabelNumberTween, parallax layers, camera shake,
 * character swapping, small scene scripts and PseudoRect scaling. Every test but the PseudoRect
 * one first calls Game.Start, which writes fresh saved data, resets static game state and plays
 * two seconds. Each test then moves time on through Engine or the Player's commands and asserts on
 * the state that results. Make builds a GameObject named Test that holds one new component, for
 * components checked away from their scene objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
	static T Make<T> () where T : Component => new GameObject ("Test").AddComponent<T> ();

	[Fact]
	public void PopUpAnimationsCallBackOnlyWhenTheyHaveFinished ()
	{
		Player player = Game.Start ();
		foreach (PopUp popUp in new[] { PopUp.SHOP, PopUp.OVER, PopUp.TUTORIAL }) {
			int opened = 0, hidden = 0;
			// The callback must not fire during the call itself; it fires only after two seconds
			// of play, when the opening animation has run out.
			PopUpManager.ShowPopUp (popUp, true, () => opened++);
			Assert.Equal (0, opened);
			player.Run ("wait 2");
			Assert.Equal (1, opened);
			// Right after HidePopUp the pop-up still counts as shown, because it stays listed
			// until its hiding animation ends.
			PopUpManager.HidePopUp (popUp, () => hidden++);
			Assert.Contains (popUp, Game.Shown);
			player.Run ("wait 2");
			Assert.Equal (1, hidden);
			Assert.DoesNotContain (popUp, Game.Shown);
			// Once hidden, the pop-up's object must also be inactive, not just taken off the shown
			// list.
			Assert.False (PopUpManager.instance.dPopup[popUp].popUpBase.gameObject.activeSelf);
		}
	}

	[Fact]
	public void TranslateGOReachesItsTargetWithEachMotionAndCallsBackOnce ()
	{
		Game.Start ();
		// Every MOTION value is run with a linear speed curve from (0,0) to (1,1), and the single
		// callback call must carry that motion as its argument.
		foreach (MOTION motion in Enum.GetValues (typeof (MOTION))) {
			TranslateGO mover = Make<TranslateGO> ();
			mover.motion = motion;
			mover.speedCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (1, 1));
			List<object> calls = new List<object> ();
			mover.Translate (new Vector3 (0, 0, 2), 5, 0.05f, calls.Add, motion);
			// After 0.1 seconds the move must still be under way with no callback yet; two seconds
			// later it must have stopped exactly on (0,0,2).
			Engine.Run (0.1f);
			Assert.Empty (calls);
			Engine.Run (2);
			Assert.Equal (new object[] { motion }, calls);
			Assert.Equal (new Vector3 (0, 0, 2), mover.transform.position);
		}
	}

	[Fact]
	public void TimerTicksEndsResumesItsRemainingTimeAndFiresAtOnceInAnEmergency ()
	{
		Game.Start ();
		// With the arguments 1 and 0.25, a run of 1.2 seconds must give exactly three TICK events,
		// end on ENDED and leave the timer stopped.
		Timer timer = Timer.InstantiateTimer (1f, 0.25f);
		List<TimerEventType> events = new List<TimerEventType> ();
		timer.TimerEvent += (sender, e) => events.Add (e.eventType);
		timer.TimerTicking = timer.TimerRunning = true;
		Engine.Run (1.2f);
		Assert.Equal (3, events.Count (e => e == TimerEventType.TICK));
		Assert.Equal (TimerEventType.ENDED, events.Last ());
		Assert.False (timer.TimerRunning);
		events.Clear ();
		// RemainingTime is set before Reset, and the next run must then end after about 0.5
		// seconds: no ENDED at 0.4, but ENDED by 0.6.
		timer.RemainingTime = 0.5f;
		timer.Reset ();
		timer.TimerRunning = true;
		Engine.Run (0.4f);
		Assert.DoesNotContain (TimerEventType.ENDED, events);
		Engine.Run (0.2f);
		Assert.Equal (TimerEventType.ENDED, events.Last ());
		timer.TimerRunning = true;
		// FireEmergencyEvent must raise ENDED at once, with no frame run, and stop the timer.
		timer.FireEmergencyEvent ();
		Assert.Equal (2, events.Count (e => e == TimerEventType.ENDED));
		Assert.False (timer.TimerRunning);
	}

	[Fact]
	public void UILabelNumberTweenCountsALabelUpAndDownToItsTarget ()
	{
		Game.Start ();
		Text label = Make<Text> ();
		label.text = "10";
		UILabelNumberTween tween = label.gameObject.AddComponent<UILabelNumberTween> ();
		// Counting from 10 up to 100 with the value 10, the first frame must show 19, and 0.3
		// seconds later the label shows exactly 100 with Tween false; the second call counts down
		// from 100 to 95.
		tween.StartTweening (100, 10);
		Engine.RunFrame ();
		Assert.Equal ("19", label.text);
		Engine.Run (0.3f);
		Assert.Equal ("100", label.text);
		Assert.False (tween.Tween);
		tween.StartTweening (95, 60);
		Engine.Run (0.1f);
		Assert.Equal ("95", label.text);
	}

	[Fact]
	public void ParallaxLayersScrollWithTheCharactersSpeedAndWrapRound ()
	{
		Player player = Game.Start ();
		Transform mountains = GameObject.Find ("Mountains").transform;
		// On the home screen the four mountain pieces stand 40 apart from -40 to 80 and must not
		// move, while Clouds 0 must already lie below z -40.
		float[] before = mountains.Cast<Transform> ().Select (t => t.position.z).ToArray ();
		Assert.Equal (new[] { -40f, 0f, 40f, 80f }, before);
		player.Run ("wait 1");
		Assert.Equal (before, mountains.Cast<Transform> ().Select (t => t.position.z).ToArray ());
		Assert.True (GameObject.Find ("Clouds 0").transform.position.z < -40);
		player.Run ("click PlayBtn", "wait 3.6");
		// After 3.6 seconds of running, the first piece must have wrapped round ahead of the last,
		// and the second must have scrolled below -25.
		Assert.True (mountains.GetChild (0).position.z > mountains.GetChild (3).position.z);
		Assert.True (mountains.GetChild (1).position.z < -25);
	}

	[Fact]
	public void CameraShakesSwingAndSettleBackToZero ()
	{
		Game.Start ();
		CameraMovement shaker = Camera.main.GetComponent<CameraMovement> ();
		// ShakeCameraRotation(4, 150, 2) must tilt the camera's z angle to 3 (to two decimals) in
		// the first frame and bring it back to exactly 0 within a second; a position shake must
		// also turn that angle.
		shaker.ShakeCameraRotation (4, 150f, 2f);
		Engine.RunFrame ();
		Assert.Equal (3, Camera.main.transform.eulerAngles.z, 2);
		Engine.Run (1);
		Assert.Equal (0, Camera.main.transform.eulerAngles.z);
		shaker.ShakeCameraPosition (2, 150f, 2f);
		Engine.RunFrame ();
		Assert.NotEqual (0, Camera.main.transform.eulerAngles.z);
		Engine.Run (1);
		Assert.Equal (0, Camera.main.transform.eulerAngles.z);
	}

	[Fact]
	public void SelectNewCharacterPutsTheLoadedCharacterWhereTheOldOneStood ()
	{
		Player player = Game.Start ();
		Transform old = GameObject.Find ("Character/HUMPTY DUMPTY").transform;
		Vector3 place = old.position;
		// Character 2 must replace HUMPTY DUMPTY under Character with THE BOXER at the same
		// position within 0.1 seconds, after which IsPlayerSelected(2) must hold.
		CharacterChanger.SelectNewCharacter (2);
		player.Run ("wait 0.1");
		Assert.Null (GameObject.Find ("Character/HUMPTY DUMPTY"));
		Transform now = GameObject.Find ("Character/THE BOXER").transform;
		Assert.Equal (place, now.position);
		Assert.True (CharacterChanger.IsPlayerSelected (2));
	}

	[Fact]
	public void SmallScriptsDoWhatTheySayOnTheScenesObjects ()
	{
		Player player = Game.Start ();
		Assert.Equal ("Background", GameObject.Find ("Mountains 1").GetComponent<SpriteRenderer> ().sortingLayerName);
		Assert.Equal (1, GameObject.Find ("Mountains 1").GetComponent<SpriteRenderer> ().sortingOrder);
		Assert.NotNull (GameObject.Find ("Sounds(Clone)"));
		Assert.NotNull (GameObject.Find ("AdsManager"));
		// Exactly one GamePlayMusic must exist after the start.
		Assert.Single (Engine.All<GamePlayMusic> ());
		Transform coin = GameObject.Find ("Coin (2)").transform;
		float angle = coin.eulerAngles.y;
		player.Run ("wait 1");
		// The coin must turn 90 degrees about y in one second, compared modulo 360.
		Assert.Equal ((angle + 90) % 360, coin.eulerAngles.y, 1);
		Transform particle = coin.GetChild (2);
		particle.gameObject.SetActive (true);
		Engine.RunFrame ();
		// Once active, the coin's third child must face the camera, its forward opposite the
		// camera's, and must switch itself off within 1.1 more seconds.
		Assert.Equal (-Camera.main.transform.forward, particle.forward);
		player.Run ("wait 1.1");
		Assert.False (particle.gameObject.activeSelf);
	}

	[Fact]
	public void PseudoRectScalesScreenCoordinatesFrom800By480 ()
	{
		// PseudoRect maps an 800 by 480 layout to the screen: at 1600 by 960 each value doubles,
		// so (400, 240, 80, 48) becomes (800, 480, 160, 96).
		Screen.width = 1600;
		Screen.height = 960;
		Rect r = PseudoRect.SetRect (400, 240, 80, 48);
		Assert.Equal (new[] { 800f, 480f, 160f, 96f }, new[] { r.x, r.y, r.width, r.height });
		Assert.Equal (200f, PseudoRect.SetPointAtXAxis (100));
		Assert.Equal (96f, PseudoRect.SetPoint (new Vector2 (0, 48)).y);
		// Screen is static and tests run one at a time, so the size is put back to 1280 by 720 for
		// the tests that follow.
		Screen.width = 1280;
		Screen.height = 720;
	}
}
