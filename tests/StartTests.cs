/*
 * Checks that a start seeded with saved JSON opens only Home in build scene 1, shows and logs the
 * saved coins, sledges and high score, and raises no engine errors.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsHomeWithTheSavedCoinsSledgesAndHighScore ()
	{
		Game.Start ("{\"TOTAL_COINS\": 250, \"SLEDGES\": 2, \"HIGH_SCORE\": 900}");
		Assert.Equal (new[] { PopUp.HOME }, Game.Shown);
		Assert.Equal (1, UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex);
		string show = Player.Show ();
		Assert.Contains ("[HOME] Coins=250 Sledges=2 HighScore=900", show);
		Assert.Contains ("saved: coins 250, sledges 2", show);
		Assert.Empty (Engine.Errors);
	}
}
