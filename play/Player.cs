/*
 * Runs the game from typed commands. The constructor clears the engine, claims the Android
 * platform, registers the scenes, loads scene 0 (Splash) and runs one frame. Do turns each command
 * into frames, input, broadcasts or phone state, and runs at least one frame wherever the game
 * must react. Click and Show read the pop-ups that PopUpManager overlays, with the topmost last.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part on this machine: starts the game on the phone stand-in and turns typed
/// commands into frames, taps, keys, button presses and phone messages.
/// </summary>
public class Player
{
	public const string Help = "wait SECONDS | click NAME | key NAME [SECONDS] | tap | swipe up|down|left|right | background | foreground | send OBJECT METHOD TEXT | install PACKAGE | show | quit";

	public bool Running => !Engine.QuitRequested;

	public Player ()
	{
		Engine.Reset ();
		// Set before any scene loads, because the Play Games sign-in here succeeds only when the
		// platform is Android.
		Application.platform = RuntimePlatform.Android;
		Scenes.Register ();
		UnityEngine.SceneManagement.SceneManager.LoadScene (0);
		Engine.RunFrame ();
	}

	/// <summary>Carries out one command line; false when the player should stop.</summary>
	public bool Do (string line)
	{
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return Running;
		// Only a last word that parses counts, and it is read with the invariant culture: "key
		// Space 1.5" gives 1.5, while "key Space" or a lone "wait" gives 0.
		float seconds = words.Length > 1 && float.TryParse (words[words.Length - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float s) ? s : 0f;
		switch (words[0]) {
		case "wait":
			Engine.Run (seconds);
			break;
		case "click":
			Click (string.Join (" ", words.Skip (1)));
			break;
		case "key":
			Input.Press (Enum.Parse<KeyCode> (words[1], true));
			Engine.RunFrame ();
			// The first frame already held the key, so the rest of the time is seconds minus one
			// step; the key is released after that.
			Engine.Run (seconds - Engine.Step);
			Input.Release ();
			break;
		case "tap":
			// A press and release on the same spot stays under InputProcessor's 50-pixel swipe
			// minimum, so it counts as a tap.
			Swipe (Vector3.zero);
			break;
		case "swipe":
			Swipe (words[1] == "up" ? new Vector3 (0, 200) : words[1] == "down" ? new Vector3 (0, -200) : words[1] == "left" ? new Vector3 (-200, 0) : new Vector3 (200, 0));
			break;
		case "background":
		case "foreground":
			Engine.Broadcast ("OnApplicationPause", words[0] == "background");
			Engine.RunFrame ();
			break;
		case "send":
			// All words after the method name are joined into one string argument, and a frame
			// runs even when no object is found.
			GameObject target = GameObject.Find (words[1]);
			if (target == null) Console.WriteLine ("no object " + words[1]);
			else target.SendMessage (words[2], string.Join (" ", words.Skip (3)));
			Engine.RunFrame ();
			break;
		case "install":
			Phone.InstalledPackages.Add (words[1]);
			Console.WriteLine ("[phone] installed " + words[1]);
			break;
		case "show":
			Console.Write (Show ());
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine ("commands: " + Help);
			break;
		}
		return Running;
	}

	void Swipe (Vector3 move)
	{
		Vector3 centre = new Vector3 (Screen.width / 2, Screen.height / 2);
		Input.Pointer (centre, true);
		Engine.RunFrame ();
		Input.Pointer (centre + move, false);
		Engine.RunFrame ();
	}

	void Click (string name)
	{
		PopUpManager manager = PopUpManager.instance;
		if (manager == null) { Console.WriteLine ("no button " + name + ": no pop-ups yet"); return; }
		// Walks newest pop-up first, so a button name that several pop-ups share, such as CloseBtn
		// or HomeBtn, hits the topmost one.
		foreach (PopUp type in manager.CurrentOverlayedPopUps.AsEnumerable ().Reverse ()) {
			PopUpBase popUp = manager.dPopup[type].popUpBase;
			Button button = popUp.GetComponentsInChildren<Button> ().FirstOrDefault (b => b.name == name);
			if (button == null) continue;
			Toggle toggle = button.GetComponent<Toggle> ();
			// Settings' TutorialBtn also carries a Toggle, which is flipped before the click is
			// handled.
			if (toggle != null) toggle.isOn = !toggle.isOn;
			System.Reflection.MethodInfo close = popUp.GetType ().GetMethod ("Close");
			if (name == "CloseBtn" && close != null) close.Invoke (popUp, null);
			else popUp.OnButtonClick (button.gameObject);
			Engine.RunFrame ();
			return;
		}
		Console.WriteLine ("no button " + name + " on the pop-ups shown");
	}

	public static string Show ()
	{
		StringBuilder s = new StringBuilder ();
		PopUpManager manager = PopUpManager.instance;
		if (manager != null)
			foreach (PopUp type in manager.CurrentOverlayedPopUps) {
				Transform popUp = manager.dPopup[type].popUpBase.transform;
				s.Append ("[" + type + "]");
				// A label directly under the pop-up prints as its bare name and a deeper one with
				// its parent's name, e.g. "1_Cont_Btn/Cost=...".
				foreach (Text t in popUp.GetComponentsInChildren<Text> ())
					s.Append (" " + (t.transform.parent == popUp ? "" : t.transform.parent.name + "/") + t.name + "=" + t.text);
				s.Append (" | buttons:");
				foreach (Button b in popUp.GetComponentsInChildren<Button> ()) s.Append (" " + b.name);
				s.AppendLine ();
			}
		PlayerMovement p = PlayerMovement.instance;
		if (p != null)
			s.AppendLine ("state " + PlayerMovement.state + ", player " + PlayerMovement.playerState + ", speed " + p.characterSpeed
				+ ", position " + p.transform.position + ", score " + GamePlay.SESSION_SCORE + ", time scale " + Time.timeScale);
		s.AppendLine ("saved: coins " + PlayerDataFile.TotalCoins + ", sledges " + PlayerDataFile.Sledges + " (level " + PlayerDataFile.SledgesLvl
			+ "), high score " + PlayerDataFile.HighScore);
		return s.ToString ();
	}
}
