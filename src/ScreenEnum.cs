/// <summary>
/// Enum holding a single value, INVALID.
/// </summary>
public enum ScreenEnum
{
	INVALID
}
