/// <summary>
/// LEVELTABLE: enemy abilities of a level.
/// </summary>
public class KEnemyAbilityByLevel
{
	public long m_attack;
	public long m_hp;
	public long m_defense;
	public long m_championAttack;
	public long m_championHp;
	public long m_bossMonsterAttack;
	public long m_bossMonsterHp;
}
