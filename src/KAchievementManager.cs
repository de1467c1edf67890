using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

public class KAchievementManager : KMonoSingletonGeneratable<KAchievementManager>
{
	// 유저의 업적 목록
	Dictionary<eACHIEVEMENT_TYPE, TypeDefine.W2AchievementInfo> m_achievements = new Dictionary<eACHIEVEMENT_TYPE, TypeDefine.W2AchievementInfo>();

	// 정렬된 업적 목록
	List<TypeDefine.W2AchievementInfo>	m_sortAchievements	= new List<TypeDefine.W2AchievementInfo>();

	#region 프로퍼티
	public List<TypeDefine.W2AchievementInfo>			Achievements		{ get { return m_sortAchievements; }}
	#endregion

	// 업적 매니저 초기화
	public bool	Init()
	{
		return true;
	}

	// 업적 추가
	public void AddAchievement( TypeDefine.W2AchievementInfo info )
	{
		// Keeps a dictionary by type for lookup and a list in arrival order for display; both hold
		// the same object.
		TypeDefine.W2AchievementInfo findInfo;
		// 기존에 존재할때는 값만 바꾼다.
		if( true == m_achievements.TryGetValue((eACHIEVEMENT_TYPE)info.m_achievementType, out findInfo) )
		{
			// Updating the found object in place keeps the list entry in step without touching the
			// list.
			findInfo.m_achievementType = info.m_achievementType;
			findInfo.m_currentCount = info.m_currentCount;
			findInfo.m_receivedCount = info.m_receivedCount;
		}
		// 존재 하지 않을때는 추가해준다.
		else
		{
			m_achievements.Add((eACHIEVEMENT_TYPE)info.m_achievementType, info);
			m_sortAchievements.Add(info);
		}
	}

	/// <summary>
	/// True as soon as any achievement's current count reaches the target of its next step;
	/// achievements whose step lookup returns null are skipped.
	/// </summary>
	public bool IsCompleteAchievement()
	{
		foreach( KeyValuePair<eACHIEVEMENT_TYPE, TypeDefine.W2AchievementInfo> info in m_achievements )
		{
			TypeDefine.W2AchievementInfo achievementInfo = info.Value;
			KAchievement ach = KMonoSingletonGeneratable<KDataManager>.Instance.GetAchievementData((eACHIEVEMENT_TYPE)achievementInfo.m_achievementType, achievementInfo.m_receivedCount );
			if( ach == null )
				continue;

			if( ach.m_tagetCount <= achievementInfo.m_currentCount )
				return true;
		}

		return false;
	}
}
