/// <summary>
/// Three named button kinds: OK, CLOSE and CANCEL.
/// </summary>
public enum ButtonType
{
	OK,
	CLOSE,
	CANCEL
}
