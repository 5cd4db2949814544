/// <summary>
/// Timer notifications: a tick, or the timer having ended.
/// </summary>
public enum TimerEventType
{
	TICK,
	ENDED
}
