using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game through the player, on fresh saved data, and reaches its parts.</summary>
public static class Game
{
	public static Player Start (string prefs = "{}", bool tutorial = false)
	{
		PlayerPrefs.Path = Path.Combine (Path.GetTempPath (), "game-tests.playerprefs.json");
		File.WriteAllText (PlayerPrefs.Path, prefs);
		PlayerPrefs.Reload ();
		PlayerMovement.state = GameState.NONE;
		GameConstants.ShowTutorial = tutorial;
		GameConstants.AdsDisabled = false;
		Phone.InstalledPackages.Clear ();
		Phone.Country = "US";
		InterstitialAd.Fill = true;
		Advertisement.Result = ShowResult.Finished;
		typeof (PlayerMovement).GetField ("GAME_SESSION_COUNT", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue (null, 0);
		UnityEngine.Random.InitState (1);
		Player player = new Player ();
		player.Do ("wait 2");
		return player;
	}

	public static void Run (this Player player, params string[] commands)
	{
		foreach (string c in commands) player.Do (c);
	}

	public static PopUp[] Shown => PopUpManager.instance.CurrentOverlayedPopUps.ToArray ();
	public static PlayerMovement Character => PlayerMovement.instance;

	public static string Label (PopUp popUp, string path) =>
		PopUpManager.instance.dPopup[popUp].popUpBase.transform.Find (path).GetComponent<UnityEngine.UI.Text> ().text;

	/// <summary>Seconds of running until the character is just short of z.</summary>
	public static void RunTo (this Player player, float z)
	{
		while (Character.transform.position.z < z && PlayerMovement.state == GameState.RUNNING) Engine.RunFrame ();
	}
}
