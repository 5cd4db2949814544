/*
 * Checks pausing, the sound and music switches in the PAUSE pop-up, and the quit prompt on Escape.
 * Play starts the game, presses PlayBtn and leaves half a second of run before each check.
 */
using UnityEngine;
using Xunit;

public class PauseTests
{
	static Player Play ()
	{
		Player player = Game.Start ();
		player.Run ("click PlayBtn", "wait 0.5");
		return player;
	}

	[Fact]
	public void PauseFreezesTheRunAndPlayResumesIt ()
	{
		Player player = Play ();
		player.Run ("click PauseBtn", "wait 1");
		Assert.Equal (new[] { PopUp.GAMEPLAY, PopUp.PAUSE }, Game.Shown);
		// Pausing sets timeScale to 0, so the character's z must stay the same over a further
		// second of frames, and must grow again after PlayBtn.
		Assert.Equal (0, Time.timeScale);
		float z = Game.Character.transform.position.z;
		player.Run ("wait 1");
		Assert.Equal (z, Game.Character.transform.position.z);
		player.Run ("click PlayBtn", "wait 0.5");
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
		Assert.True (Game.Character.transform.position.z > z);
		player.Run ("key Escape", "wait 0.5");
		Assert.Equal (GameState.PAUSE, PlayerMovement.state);
		// Sending the game to the background while running must pause it, just as Escape does.
		player.Run ("click PlayBtn", "wait 0.5", "background", "wait 0.5");
		Assert.Equal (GameState.PAUSE, PlayerMovement.state);
		// A restart from pause must go through NO_ADS over HOME before ShowBtn starts a new run.
		player.Run ("click RestartBtn", "wait 1");
		Assert.Equal (new[] { PopUp.NO_ADS, PopUp.HOME }, Game.Shown);
		player.Run ("click ShowBtn", "wait 1");
		Assert.Equal (GameState.RUNNING, PlayerMovement.state);
		player.Run ("click PauseBtn", "wait 1", "click HomeBtn", "wait 1");
		Assert.Contains (PopUp.HOME, Game.Shown);
	}

	[Fact]
	public void SoundAndMusicSwitchAndAreSaved ()
	{
		Player player = Play ();
		player.Run ("click PauseBtn", "wait 1", "click SoundBtn", "click MusicBtn");
		Assert.True (PlayerDataFile.IsSFXOff && GamePlaySounds.IsMute);
		Assert.True (PlayerDataFile.IsMusicOff && GamePlayMusic.IsMute);
		Assert.True (GameObject.Find ("PopUps/PAUSE/SfxOff").activeSelf);
		// With sound off, the Sounds clone's AudioSource must not be playing.
		Assert.False (GameObject.Find ("Sounds(Clone)").GetComponent<AudioSource> ().isPlaying);
		// Reload drops the values held in memory, so reading both switches as off afterwards shows
		// that they were written to the file.
		PlayerPrefs.Reload ();
		Assert.True (PlayerDataFile.IsSFXOff && PlayerDataFile.IsMusicOff);
	}
}

public class QuitTests
{
	[Fact]
	public void EscapeOnHomeAloneAsksToQuitAndClosesTheOtherPopUps ()
	{
		Player player = Game.Start ();
		// Escape on HOME alone opens QUIT; over the settings, coins or sledge pop-ups it closes
		// them instead, and a second Escape closes QUIT again.
		player.Run ("key Escape", "wait 1");
		Assert.Equal (new[] { PopUp.HOME, PopUp.QUIT }, Game.Shown);
		player.Run ("click NoBtn", "wait 1");
		Assert.Equal (new[] { PopUp.HOME }, Game.Shown);
		foreach (string button in new[] { "SettingsBtn", "CoinsBtn", "SledgeBtn" }) {
			player.Run ("click " + button, "wait 1", "key Escape", "wait 1");
			Assert.Equal (new[] { PopUp.HOME }, Game.Shown);
		}
		player.Run ("key Escape", "wait 1", "key Escape", "wait 1");
		Assert.Equal (new[] { PopUp.HOME }, Game.Shown);
		player.Run ("key Escape", "wait 1");
		Assert.True (player.Running);
		// Only YesBtn stops the player; the QUIT prompt by itself leaves it running.
		player.Run ("click YesBtn");
		Assert.False (player.Running);
	}
}
