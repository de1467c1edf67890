/// <summary>
/// Values for KUnit.InitAbility(int) used by the test scene.
/// </summary>
public static class INITABILITY_TYPE
{
	public const int INITABILITY_NORMAL = 0;
}
