/*
 * Stores ranking data per rank type. AddRank fills a list of entries for each type, and SetMyRank
 * keeps one entry per type for the local player. CurrentType picks which type the GetCurrent
 * methods read, and GetLeaguIconName maps a numeric rank to a league icon name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One ranking row; m_rewardFlag is written only through SetRewardFlag, on the player's own entry.
/// </summary>
public class KRankInfo
{
	public int m_rank;
	public int m_iconIndex;
	public string m_nickName;
	public int m_level;
	public int m_floorNumber;
	public int m_rewardFlag;
}

public class KRankManager : KMonoSingletonGeneratable<KRankManager>
{
	private Dictionary<eRANK_TYPE, List<KRankInfo>> m_rankInfors = new Dictionary<eRANK_TYPE, List<KRankInfo>>();
	private Dictionary<eRANK_TYPE, KRankInfo> m_myRankInfo = new Dictionary<eRANK_TYPE, KRankInfo>();
	private eRANK_TYPE m_currentType;
	public eRANK_TYPE CurrentType
	{
		get { return m_currentType; }
		set { this.m_currentType = value; }
	}

	public static string GetLeaguIconName(int rank) {
		string retName = string.Empty;
		// Rank 0 means no rank and gives "empty". Other ranks map by threshold: for example, 75
		// gives l_diamond and 501 or above gives l_bronze. A negative rank passes the first test
		// and gives l_challenger.
		if (rank == 0) {
			retName = "empty";
			return retName;
		}

		if (rank <= 50) { // 챌린저
			retName = "l_challenger";
		}
		else if (rank > 50 && rank <= 100) { // 다이아몬드
			retName = "l_diamond";
		}
		else if (rank > 100 && rank <= 200) { // 플래티넘
			retName = "l_platinum";
		}
		else if (rank > 200 && rank <= 300) { // 골드
			retName = "l_gold";
		}
		else if (rank > 300 && rank <= 500) { // 실버
			retName = "l_silver";
		}
		else { // 브론즈
			retName = "l_bronze";
		}

		return retName;
	}

	//-----------------------------
	//-----------------------------
	public void Clear()
	{
		// Empties every list and then the dictionary itself; the player's own entries in
		// m_myRankInfo are kept.
		foreach(KeyValuePair<eRANK_TYPE, List<KRankInfo>> pair in m_rankInfors) {
			List<KRankInfo> rankInfos = pair.Value;
			rankInfos.Clear();
		}

		m_rankInfors.Clear();
	}
	//-----------------------------
	public bool Init()
	{
		return true;
	}

	public void Sort()
	{
		foreach(KeyValuePair<eRANK_TYPE, List<KRankInfo>> pair in m_rankInfors) {
			List<KRankInfo> rankInfos = pair.Value;

			// Sorts each type's list by ascending m_rank, so rank 1 comes first. List.Sort is not
			// stable, so entries with equal ranks may end up in any order.
			rankInfos.Sort(delegate (KRankInfo a, KRankInfo b)
				{
					if (a.m_rank > b.m_rank) return 1;
					else if (a.m_rank < b.m_rank) return -1;
					return 0;
				}
			);
		}
	}

	public KRankInfo GetCurrentMyRankInfo()
	{
		return GetMyRankInfo(m_currentType);
	}

	public List<KRankInfo> GetCurrentRankList()
	{
		return GetRankList(m_currentType);
	}

	//-----------------------------
	
	public KRankInfo GetMyRankInfo(eRANK_TYPE type)
	{
		if (null == m_myRankInfo) return null;

		// Only these six types are served; any other type returns null, even if SetMyRank stored
		// an entry for it.
		switch (type) {
		case eRANK_TYPE.RANK_DUNGEON:
		case eRANK_TYPE.RANK_LEVEL:
		case eRANK_TYPE.RANK_TOWER:
		case eRANK_TYPE.RANK_TOWER_BEFORE:
		case eRANK_TYPE.RANK_CHALLENGE:
		case eRANK_TYPE.RANK_CHALLENGE_BEFORE:
			break;
		default:
			return null;
		}

		KRankInfo rankInfo = null;
		
		m_myRankInfo.TryGetValue(type, out rankInfo);
		
		return rankInfo;
	}

	public List<KRankInfo> GetRankList(eRANK_TYPE type)
	{
		List<KRankInfo> outInfos = null;
		
		// Returns null for a type that has had no AddRank call since the last Clear.
		m_rankInfors.TryGetValue(type, out outInfos);

		return outInfos;
	}
	
	//-----------------------------
	
	public void AddRank(eRANK_TYPE type, int rank, int iconIndex, string nickName, int level, int floorNumber)
	{
		// Each call appends a new row, so two calls with the same data give two rows. Rows stay
		// unsorted until Sort is called.
		KRankInfo rankInfo = new KRankInfo();
		rankInfo.m_rank = rank;
		rankInfo.m_iconIndex = iconIndex;
		rankInfo.m_nickName = nickName;
		rankInfo.m_level = level;
		rankInfo.m_floorNumber = floorNumber;
		
		List<KRankInfo> rankInfor;
		//
		if (false == m_rankInfors.TryGetValue(type, out rankInfor)) {
			rankInfor = new List<KRankInfo>();
			
			m_rankInfors.Add(type, rankInfor);
		}
		
		rankInfor.Add(rankInfo);
	}

	public void SetRewardFlag(eRANK_TYPE type, int rewardFlag)
	{
		KRankInfo rankInfo;
		// The call is ignored when SetMyRank has not yet stored an entry for the type.
		if (false == m_myRankInfo.TryGetValue(type, out rankInfo)) {
			return;
		}

		rankInfo.m_rewardFlag = rewardFlag;
	}
	
	public void SetMyRank(eRANK_TYPE type, int rank, int iconIndex, string nickName, int level, int floorNumber)
	{
		KRankInfo info;
		// The entry is created on first use and updated in place afterwards, so a reward flag that
		// is already set survives later SetMyRank calls.
		if (false == m_myRankInfo.TryGetValue(type, out info)) {
			info = new KRankInfo();
			
			m_myRankInfo.Add(type, info);
		}
		else {
			info = m_myRankInfo[type];
		}
		
		info.m_rank = rank;
		info.m_iconIndex = iconIndex;
		info.m_nickName = nickName;
		info.m_level = level;
		info.m_floorNumber = floorNumber;
	}
}
