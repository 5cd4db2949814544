/// <summary>
/// Game phases: none, running, paused, over and restarting.
/// </summary>
public enum GameState
{
	NONE,
	RUNNING,
	PAUSE,
	OVER,
	RESTART
}
