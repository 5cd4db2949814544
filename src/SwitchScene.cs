/*
 * Loads the scene at build index 1 one second after Start. SetNotification waits one frame, then
 * schedules an inexact bonus reminder after the given number of seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SwitchScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		Invoke("SceneSwitch", 1f);
	}

	System.TimeSpan dailyTime;
	IEnumerator SetNotification(int seconds)
	{
		yield return null;
		LocalNotification.SendNotification (1, seconds, "BONUS", "Collect Your Bonus",
			new Color32 (0xff, 0x44, 0x44, 255), true, true, true, "",
			LocalNotification.NotificationExecuteMode.Inexact);
	}

	void SceneSwitch()
	{
		SceneManager.LoadScene(1);
	}
}
