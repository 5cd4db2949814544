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
	/// <summary>What the game and the stand-ins printed since the start.</summary>
	public static readonly System.Text.StringBuilder Log = new System.Text.StringBuilder ();

	public static Player Start (string prefs = "{}", bool tutorial = false)
	{
		Log.Clear ();
		Debug.Output = line => Log.AppendLine (line);
		PlayerPrefs.Path = Path.Combine (Path.GetTempPath (), "game-tests.playerprefs.json");
		File.WriteAllText (PlayerPrefs.Path, prefs);
		PlayerPrefs.Reload ();
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor (typeof (PlayerDataFile).TypeHandle);
		PlayerMovement.state = GameState.NONE;
		GameConstants.ShowTutorial = tutorial;
		GameConstants.AdsDisabled = false;
		Phone.InstalledPackages.Clear ();
		GooglePlayGames.PlayGamesPlatform.Instance.Leaderboards.Clear ();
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

	/// <summary>Runs frames until the character reaches z, or the run stops.</summary>
	public static void RunTo (this Player player, float z)
	{
		for (int i = 0; i < 1000 && Character.transform.position.z < z && PlayerMovement.state == GameState.RUNNING; i++) Engine.RunFrame ();
	}

	/// <summary>Puts a piece of the pool on the road the character runs on, as the patterns do.</summary>
	public static Transform Place (string piece, float distance)
	{
		ObstacleGeneration.instance.AddObstacleFromPoolOnCurrentRoad (PlayerMovement.LANE.MID, distance, piece);
		return ObstacleGeneration.instance.obstaclesOnCurrentRoad.Last ();
	}

	/// <summary>Plays like a person: punches doors and jumps barrels and snowballs just before them.</summary>
	public static void Survive (this Player player, float seconds)
	{
		for (float t = 0; t < seconds && PlayerMovement.state == GameState.RUNNING; t += Engine.Step) {
			float z = Character.transform.position.z;
			Transform next = ObstacleGeneration.instance.obstaclesOnCurrentRoad
				.Where (o => o.gameObject.activeSelf && o.position.z > z).OrderBy (o => o.position.z).FirstOrDefault ();
			float d = next == null ? 99 : next.position.z - z;
			if (next != null && next.GetComponent<ObstacleBoom> () != null && d < 5 && !Character.hitSuccessful)
				player.Do ("key RightArrow");
			else if (next != null && next.GetComponent<ObstacleBoom1> () != null && d < 7 && PlayerMovement.playerState == PlayerState.RUNNING)
				player.Do ("key LeftArrow");
			else
				Engine.RunFrame ();
		}
	}
}
