/*
 * Plain data for one achievement table row, read by KAchievementManager.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

// 업적
public class KAchievement
{
	//--------------------------------------------------------------------
	// 테이블 정보
	public int					m_index				;
	public eACHIEVEMENT_TYPE	m_type				;
	public string				m_description		;
	public int					m_langIdx			;
	/// <summary>
	/// An achievement counts as complete once the user's current count is at least this value.
	/// </summary>
	public long					m_tagetCount		;
	public int					m_rewardItemIndex	;
	public int					m_rewardItemCount	;
	public int					m_titleIndex		;
}
