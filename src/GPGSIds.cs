/// <summary>
/// Play Games ids of the events the game counts. Replace the placeholders with the console's ids.
/// </summary>
public static class GPGSIds
{
	public const string event_cherry_used = "YOUR_CHERRY_USED_EVENT_ID";
	public const string event_jump = "YOUR_JUMP_EVENT_ID";
	public const string event_obstacle_hit = "YOUR_OBSTACLE_HIT_EVENT_ID";
	public const string event_level_10 = "YOUR_LEVEL_10_EVENT_ID";
	public const string event_session_count = "YOUR_SESSION_COUNT_EVENT_ID";
	public const string event_jump_dive = "YOUR_JUMP_DIVE_EVENT_ID";
	public const string event_tapped_to_punch = "YOUR_TAPPED_TO_PUNCH_EVENT_ID";
}
