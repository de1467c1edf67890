/*
 * Holds one monster table row as plain public fields: kind and class, model and display settings,
 * combat stats, resistances, buffs, skill action indexes and experience. Nothing here computes or
 * validates; a loader fills the row and game code reads it.
 */
using System.Collections.Generic;

/// <summary>
/// UNIT_MONSTERTABLE row.
/// </summary>
public class KUnitData
{
	public int m_index;
	public int m_langmonsterIdx;
	public eMONSTER_KIND m_monsterKind;
	public eMONSTER_CLASS_TYPE m_monsterClassType;
	public string m_logicName;
	public int m_monsterType;
	public int m_actionIndex;
	public string m_fileName;	// model/{0}
	public float m_scale;
	public float m_headupHeight;
	public eSHADER_TYPE m_shaderType;
	public string m_hideNodeName;
	public float m_size;
	public int m_isLarge;
	public int m_contentsType;
	/// <summary>
	/// Lists have no initializer, so they stay null until the loader assigns them.
	/// </summary>
	public List<int> m_buffs;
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
	public int m_dodgeChance;
	public float m_fireResist;
	public float m_iceResist;
	public float m_lightningResist;
	public float m_poisonResist;
	public float m_knockbackResist;
	public float m_exp;
	public string m_name;	// localized name, set when the monster is spawned
}
