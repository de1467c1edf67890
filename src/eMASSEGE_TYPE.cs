/// <summary>
/// Buttons of a message box: OK alone, or OK and cancel.
/// </summary>
public enum eMASSEGE_TYPE
{
	OK,
	OK_CANCEL,
}
