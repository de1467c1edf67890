/// <summary>
/// Test values for KBattlePet.SetAttackAbility(int floor, bool): AI is the plain attack ability
/// (floor 0, which counts as floor 1).
/// </summary>
public static class UBS_TYPE
{
	public const int AI = 0;
}
