using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Guild lists received from the server: recommended guilds, the own guild's members and
/// volunteers, and the member rankings built from them.
/// </summary>
public class KGuildManager : KMonoSingletonGeneratable<KGuildManager>
{
	public List<TypeDefine.W2GuildInfo>			m_recommendGuildInfos = new List<TypeDefine.W2GuildInfo>();
	public List<TypeDefine.W2GuildUserInfo>		m_myGuildUserInfos = new List<TypeDefine.W2GuildUserInfo>();

	Dictionary<eRANK_GUILD_DUNGEON_TYPE, List<KGuildDungeonRankInfo>> m_guildDungeonRanks = new Dictionary<eRANK_GUILD_DUNGEON_TYPE, List<KGuildDungeonRankInfo>>();

	eRANK_GUILD_DUNGEON_TYPE m_currentType = eRANK_GUILD_DUNGEON_TYPE.ACTIVE_ACCUM;

	public eRANK_GUILD_DUNGEON_TYPE CurrentType
	{
		get { return m_currentType; }
		set { m_currentType = value; }
	}

	public void Clear()
	{
		m_recommendGuildInfos.Clear();
		ClearMyGuildUserInfo();
		GuildDungeonRankClear();
	}

	public void AddRecommendGuildInfo(TypeDefine.W2GuildInfo info)
	{
		m_recommendGuildInfos.Add(info);
	}

	public void AddMyGuildUserInfo(TypeDefine.W2GuildUserInfo info)
	{
		m_myGuildUserInfos.Add(info);
	}

	public void ClearMyGuildUserInfo()
	{
		m_myGuildUserInfos.Clear();
	}

	/// <summary>
	/// A listed user with m_belongToGuild 0 is an applicant waiting for an answer.
	/// </summary>
	public bool IsNewVolunteer()
	{
		for (int i = 0; i < m_myGuildUserInfos.Count; ++i)
		{
			if (0 == m_myGuildUserInfos[i].m_belongToGuild)
				return true;
		}

		return false;
	}

	public void GuildDungeonRankClear()
	{
		m_guildDungeonRanks.Clear();
	}

	public List<KGuildDungeonRankInfo> GetCurrentGuildDungeonRankList()
	{
		List<KGuildDungeonRankInfo> list;
		if (false == m_guildDungeonRanks.TryGetValue(m_currentType, out list))
		{
			list = new List<KGuildDungeonRankInfo>();
			m_guildDungeonRanks.Add(m_currentType, list);
		}

		return list;
	}

	/// <summary>
	/// Rebuilds the current type's list from the guild members, highest points first. Ranks are
	/// left at 0 for the rank window to assign.
	/// </summary>
	public void guildDungeonSort()
	{
		List<KGuildDungeonRankInfo> list = GetCurrentGuildDungeonRankList();
		list.Clear();

		for (int i = 0; i < m_myGuildUserInfos.Count; ++i)
		{
			TypeDefine.W2GuildUserInfo userInfo = m_myGuildUserInfos[i];
			if (0 == userInfo.m_belongToGuild)
				continue;

			KGuildDungeonRankInfo info = new KGuildDungeonRankInfo();
			info.m_nickName = userInfo.m_userName;
			info.m_rank = 0;

			switch (m_currentType)
			{
			case eRANK_GUILD_DUNGEON_TYPE.ACTIVE_ACCUM:
				info.m_point = (ulong)Mathf.Max(0, userInfo.m_actionPoint);
				break;
			case eRANK_GUILD_DUNGEON_TYPE.ACTIVE_DUNGEON:
				info.m_point = userInfo.m_accumuateDungeonPoint;
				break;
			case eRANK_GUILD_DUNGEON_TYPE.HOLYTHING:
				info.m_point = userInfo.m_holyItemPoint;
				break;
			}

			list.Add(info);
		}

		list.Sort((KGuildDungeonRankInfo a, KGuildDungeonRankInfo b) => b.m_point.CompareTo(a.m_point));
	}
}
