/// <summary>
/// Crowd control kinds for KUnit.SetCrowdControl.
/// </summary>
public enum eCROWD_CONTROL_TYPE
{
	FEAR,
}
