/// <summary>
/// Floating buff texts shown by KDamageFontManager.AddBuffFont.
/// </summary>
public enum eBUFF_FONT
{
	IMMUNE,
	ATK_UP,
	ATK_DOWN,
	DEF_UP,
	DEF_DOWN,
	ATK_SPEED_UP,
	ATK_SPEED_DOWN,
	SLOW,
	POISON,
	BURN,
	RANGE_DOWN,
	HEAL_DOWN,
	HEAL,
	SUCK,
	STUN,
	FREEZE,
	RAGE_MODE,
	DODGE,
}
