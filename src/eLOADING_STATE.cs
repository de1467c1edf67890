/// <summary>
/// Loading bar state. PROGRESS is 0: the window starts in it without setting it.
/// </summary>
public enum eLOADING_STATE
{
	PROGRESS,
	COMPLETE,
}
