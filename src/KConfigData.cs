/*
 * Component that holds tunable game settings, kept on a prefab and copied field by field into
 * another instance by Clone.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class KConfigData : MonoBehaviour
{
	public bool m_isDebug = false;
	public bool m_isDebugChatting = false;
	
	// drop rate
	public float m_itemDropRate = 10.0f;
	public float m_legendDropRate = 10.0f;
	public float m_setDropRate = 10.0f;
	
	// portal time
	public float m_portalTime = 5.0f;
	
	public int m_warehouseCount = 1;
	public int m_bagCount = 1;
	
	public int m_difficulty = 1;
	
	// potion
	public float m_potionRecoveryRate = 50f;
	public float m_potionCoolTime = 10f;
	
	public int m_resurrectionCont = 50;
	
	public float m_pickupDistance = 10.0f;
	
	public int m_HpPotionCount = 10;
	public int m_MpPotionCount = 10;
	
	public int m_level = 1;
	/// <summary>
	/// Default unit stats are HP 350, MP 50, ATK 10-20 and DEF 10-20; Clone replaces them with the
	/// source's values.
	/// </summary>
	public float m_HP = 350.0f;
	public float m_MP = 50.0f;
	public float m_minATK = 10.0f;
	public float m_maxATK = 20.0f;
	public float m_minDEF = 10.0f;
	public float m_maxDEF = 20.0f;
	public float m_ignoreCrowdControlTime = 10.0f;

	/// <summary>
	/// The cleared floor each lobby content (KUser.IsPossibleContents 1-6, in that order) needs.
	/// </summary>
	public int[] m_contentsFloors = new int[0];
	
	/// <summary>
	/// Writes every field of this component into dest, including the debug flags.
	/// </summary>
	public void Clone( ref KConfigData dest )
	{
		dest.m_itemDropRate = m_itemDropRate;
		dest.m_legendDropRate = m_legendDropRate;
		dest.m_setDropRate = m_setDropRate;
		dest.m_portalTime = m_portalTime;
		
		dest.m_warehouseCount = m_warehouseCount;
		dest.m_bagCount = m_bagCount;
		
		dest.m_difficulty = m_difficulty;
		
		// potion
		dest.m_potionRecoveryRate = m_potionRecoveryRate;
		dest.m_potionCoolTime = m_potionCoolTime;
		
		dest.m_resurrectionCont = m_resurrectionCont;
		dest.m_pickupDistance = m_pickupDistance;
		
		dest.m_HpPotionCount = m_HpPotionCount;
		dest.m_MpPotionCount = m_MpPotionCount;
		
		dest.m_level = m_level;
		dest.m_HP = m_HP;
		dest.m_MP = m_MP; 
		dest.m_minATK = m_minATK; 
		dest.m_maxATK = m_maxATK; 
		dest.m_minDEF = m_minDEF; 
		dest.m_maxDEF = m_maxDEF;
		dest.m_ignoreCrowdControlTime = m_ignoreCrowdControlTime;
		// The array is assigned by reference, so both components share one array.
		dest.m_contentsFloors = m_contentsFloors;
		
		dest.m_isDebug = m_isDebug;
		dest.m_isDebugChatting = m_isDebugChatting;
	}
}
