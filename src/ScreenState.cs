/// <summary>
/// Two states a screen can be in: hidden or shown.
/// </summary>
public enum ScreenState
{
	HIDDEN,
	SHOWN
}
