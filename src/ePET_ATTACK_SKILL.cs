/// <summary>
/// A pet's attack buffs; the index into KPetData.m_buff.
/// </summary>
public enum ePET_ATTACK_SKILL
{
	FIRE,
	ICE,
	LIGHTNING,
}
