/*
 * Holds one pet table row as public fields with no behaviour: identity and language index, soul
 * stone cost, model and display settings, combat stats and skill action indexes.
 */
using System.Collections.Generic;

/// <summary>
/// UNIT_PET row.
/// </summary>
public class KPetData
{
	public int m_index;
	public string m_name;
	public int m_langIdx;
	public int m_soulStoneIndex;
	public int m_soulStoneCount;
	public int m_isBattlePet;
	public int m_actionIndex;
	/// <summary>
	/// Allocated with three slots at construction, unlike m_skillActionIndexs, which stays null
	/// until assigned.
	/// </summary>
	public int[] m_buff = new int[3];	// indexed by ePET_ATTACK_SKILL
	public string m_fileName;	// model/{0}
	public string m_image;
	public float m_scale;
	public float m_headupHeight;
	public eSHADER_TYPE m_shaderType;
	public string m_hideNodeName;
	public float m_size;
	public float m_HP;
	public float m_minATK;
	public float m_maxATK;
	public float m_DEF;
	public float m_walkSpeed;
	public float m_runSpeed;
	public float m_ATKspeed;
	public float m_sight;
	public float m_ATKrange;
	public int m_normalAttackCount;
	public int m_skillCount;
	public List<int> m_skillActionIndexs;
	public float m_resist;
}
