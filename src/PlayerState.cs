/// <summary>
/// The player's condition: running, jumping, cherry, sledge, failed or paused.
/// </summary>
public enum PlayerState
{
	NONE,
	RUNNING,
	JUMP,
	CHERRY,
	SLEDGE,
	FAIL,
	PLAYER_PAUSE
}
