using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The signed-in account: currencies, warehouse, runes, costumes, buffs and season state, plus the
/// heroes it owns. Filled from the host server's replies (LowHostNet) and read through KMy.User.
/// </summary>
public class KUser
{
	// 계정 정보
	public ulong						m_ID;
	public string						m_name;
	public string						m_PID;
	public string						m_ADID;
	public ushort						m_serverIndex;
	public string						m_gameToken;
	public uint							m_hostRoomID;
	public bool							m_isPrologue;

	// Game Center 인증
	// Filled by the Game Center sign-in only; the packet writer takes no null string, so a link or
	// Game Center sign-in sent without it (the Google title path) sends it empty.
	public string						m_publicKeyUrl = string.Empty;
	public List<byte>					m_signature = new List<byte>();
	public List<byte>					m_salt = new List<byte>();
	public ulong						m_timestamp;

	// 재화
	public int							m_diamond;
	public long							m_gold;
	public int							m_honor;
	public int							m_vPoint;
	public int							m_mPoint;
	public bool							m_paymentUser;

	public int							m_recommanderStatus;
	public int							m_kindPlayerVoteFlag;
	public int							m_kindCount;
	public int							m_runePageCount;
	public int							m_attendRewardIndex;
	public int							m_climbingRewardIndex;
	public int							m_isSeason1User;
	public TypeDefine.CommonAccountContents	m_commonAccountContents = new TypeDefine.CommonAccountContents();

	// 영웅
	public Dictionary<ulong, KChampionInfo>	m_champions = new Dictionary<ulong, KChampionInfo>();
	public ObscuredULong				m_currentChampID;
	public KChampionInfo				m_currentChampion;

	// 창고 / 룬
	public List<KItem>					m_warehouse = new List<KItem>();
	public List<KItem>					m_runes = new List<KItem>();
	public int							m_warehouseCount;
	public bool							m_updateWarehouse;

	// 코스튬
	public ulong						m_equipedSkinID;
	List<TypeDefine.W2CostumeInfo>		m_skins = new List<TypeDefine.W2CostumeInfo>();

	// 도우미 버프
	List<TypeDefine.W2BuffInfo>			m_buffInfos = new List<TypeDefine.W2BuffInfo>();

	// 시즌 (탑 / PvP)
	public TypeDefine.W2SeasonContentsCurrSeasonInfo	m_towerInfo = new TypeDefine.W2SeasonContentsCurrSeasonInfo();
	public TypeDefine.W2SeasonContentsPrevSeasonInfo	m_prevInfo = new TypeDefine.W2SeasonContentsPrevSeasonInfo();
	public TypeDefine.W2SeasonContentsCurrSeasonInfo	m_pvpCurrentInfo = new TypeDefine.W2SeasonContentsCurrSeasonInfo();
	public TypeDefine.W2SeasonContentsPrevSeasonInfo	m_pvpInfo;

	// Consumable item indexes counted in the warehouse (900001 diamond, 900002 gold, 900004 and
	// 900006 potions, 900005 identify scroll and 900009 apple are the ones the code names).
	public const int REFINE_STONE_INDEX			= 900011;
	public const int ENCHANT_STONE_INDEX		= 900007;
	public const int PORTAL_INDEX				= 900008;
	public const int GAMBLE_STONE_INDEX			= 900010;

	// Assist buff types (KAssistBuffData.m_type) the account-wide checks look for.
	const string ASSIST_BONUS_EXP_2				= "BONUS_EXP_2";
	const string ASSIST_BONUS_EXP_3				= "BONUS_EXP_3";
	const string ASSIST_INFINITY_CONSUMABLE		= "INFINITY_CONSUMABLE";
	const string ASSIST_NEW_CLIMBING_KING		= "NEW_CLIMBING_KING";

	public KUser()
	{
	}

	//=====================================
	// 창고

	public KItem GetItemByItemID(ulong ID)
	{
		for (int i = 0; i < m_warehouse.Count; ++i)
		{
			if (m_warehouse[i].m_ID == ID)
				return m_warehouse[i];
		}

		return null;
	}

	/// <summary>
	/// The first warehouse item with this item index, or null.
	/// </summary>
	public KItem GetItemByItemIndex(int index)
	{
		for (int i = 0; i < m_warehouse.Count; ++i)
		{
			if (m_warehouse[i].m_index == index)
				return m_warehouse[i];
		}

		return null;
	}

	/// <summary>
	/// Total stack count of every warehouse item with this index.
	/// </summary>
	public int GetItemCountByIndex(int index)
	{
		int count = 0;
		for (int i = 0; i < m_warehouse.Count; ++i)
		{
			if (m_warehouse[i].m_index == index)
				count += m_warehouse[i].m_count;
		}

		return count;
	}

	/// <summary>
	/// Number of warehouse entries (not stack counts) with this index.
	/// </summary>
	public int GetCountExsitsItemIndex(int index)
	{
		int count = 0;
		for (int i = 0; i < m_warehouse.Count; ++i)
		{
			if (m_warehouse[i].m_index == index)
				++count;
		}

		return count;
	}

	public void GetItems(int index, ref List<ulong> itemIDs)
	{
		itemIDs.Clear();
		for (int i = 0; i < m_warehouse.Count; ++i)
		{
			if (m_warehouse[i].m_index == index)
				itemIDs.Add(m_warehouse[i].m_ID);
		}
	}

	/// <summary>
	/// Warehouse items with this index. With identifyOnly, only identified copies at or above
	/// minLevel are listed.
	/// </summary>
	public void GetItemsByIndex(int index, ref List<KItem> items, bool identifyOnly, int minLevel = 0)
	{
		items.Clear();
		for (int i = 0; i < m_warehouse.Count; ++i)
		{
			KItem item = m_warehouse[i];
			if (item.m_index != index)
				continue;

			if (identifyOnly && (false == item.m_identify || item.m_level < minLevel))
				continue;

			items.Add(item);
		}
	}

	/// <summary>
	/// Warehouse items of one category (NONE lists all), best class first, then by item index.
	/// The second argument is the caller's row width and does not change the order.
	/// </summary>
	public void GetSortItems(eITEM_CATEGORY category, int rowCount, ref List<KItem> items)
	{
		items.Clear();
		for (int i = 0; i < m_warehouse.Count; ++i)
		{
			KItem item = m_warehouse[i];
			if (category != eITEM_CATEGORY.NONE && item.GetCategory() != category)
				continue;

			items.Add(item);
		}

		items.Sort((KItem a, KItem b) =>
		{
			int ret = ((int)b.m_class).CompareTo((int)a.m_class);
			if (0 != ret)
				return ret;
			ret = a.m_index.CompareTo(b.m_index);
			if (0 != ret)
				return ret;
			return a.m_ID.CompareTo(b.m_ID);
		});
	}

	public void AddWarehouse(KItem item)
	{
		if (null == item)
			return;

		KItem old = GetItemByItemID(item.m_ID);
		if (null != old)
		{
			m_warehouse.Remove(old);
		}

		m_warehouse.Add(item);
	}

	public void RemoveWarehouse(KItem item)
	{
		if (null == item)
			return;

		m_warehouse.Remove(item);
	}

	public void RemoveWarehouseByItemID(ulong ID)
	{
		RemoveWarehouse(GetItemByItemID(ID));
	}

	public void RemoveItemInWareHouse(ulong ID)
	{
		RemoveWarehouseByItemID(ID);
	}

	public int GetRemainSlot()
	{
		return m_warehouseCount - m_warehouse.Count;
	}

	public bool IsFullWarehouse()
	{
		return GetRemainSlot() <= 0;
	}

	/// <summary>
	/// Re-initialises every warehouse item from its data, so values that depend on the champion's
	/// mastery levels are recomputed.
	/// </summary>
	public void UpdateItems()
	{
		for (int i = 0; i < m_warehouse.Count; ++i)
		{
			KItem item = m_warehouse[i];
			if (null != item.m_data)
				item.InitItem(item.m_data);
		}
	}

	public void ClearAllItem()
	{
		m_warehouse.Clear();
		m_runes.Clear();
	}

	public int GetRefineStoneCount()
	{
		return GetItemCountByIndex(REFINE_STONE_INDEX);
	}

	public int GetEnchantStoneCount()
	{
		return GetItemCountByIndex(ENCHANT_STONE_INDEX);
	}

	public int GetGambleStonCount()
	{
		return GetItemCountByIndex(GAMBLE_STONE_INDEX);
	}

	public int GetPortalCount()
	{
		return GetItemCountByIndex(PORTAL_INDEX);
	}

	//=====================================
	// 룬

	public KItem GetRune(int runeIndex)
	{
		for (int i = 0; i < m_runes.Count; ++i)
		{
			if (m_runes[i].m_index == runeIndex)
				return m_runes[i];
		}

		return null;
	}

	public void AddRune(KItem item)
	{
		m_runes.Add(item);
	}

	public void RemoveRune(KItem item)
	{
		m_runes.Remove(item);
	}

	public bool IsRuneItem(KItem item)
	{
		return m_runes.Contains(item);
	}

	//=====================================
	// 코스튬

	public void AddSkinInfo(TypeDefine.W2CostumeInfo info)
	{
		for (int i = 0; i < m_skins.Count; ++i)
		{
			if (m_skins[i].m_costumeID == info.m_costumeID)
			{
				m_skins[i] = info;
				return;
			}
		}

		m_skins.Add(info);
	}

	public TypeDefine.W2CostumeInfo GetSkinInfo(ulong costumeID)
	{
		for (int i = 0; i < m_skins.Count; ++i)
		{
			if (m_skins[i].m_costumeID == costumeID)
				return m_skins[i];
		}

		return null;
	}

	public TypeDefine.W2CostumeInfo GetSkinInfoByIndex(int costumeIndex)
	{
		for (int i = 0; i < m_skins.Count; ++i)
		{
			if (m_skins[i].m_costumeIndex == costumeIndex)
				return m_skins[i];
		}

		return null;
	}

	public int GetHaveSkinCount()
	{
		return m_skins.Count;
	}

	/// <summary>
	/// Costume index of the equipped skin, or 0 when none is equipped.
	/// </summary>
	public int GetEquipedSkinIndex()
	{
		if (0 == m_equipedSkinID)
			return 0;

		TypeDefine.W2CostumeInfo info = GetSkinInfo(m_equipedSkinID);
		if (null == info)
			return 0;

		return info.m_costumeIndex;
	}

	//=====================================
	// 도우미 버프

	public void AddBuffInfo(TypeDefine.W2BuffInfo info)
	{
		for (int i = 0; i < m_buffInfos.Count; ++i)
		{
			if (m_buffInfos[i].m_buffId == info.m_buffId)
			{
				m_buffInfos[i] = info;
				return;
			}
		}

		m_buffInfos.Add(info);
	}

	/// <summary>
	/// Drops buffs whose end time has passed. An end time that does not parse is kept.
	/// </summary>
	public void UpdateAssistBuff()
	{
		DateTime now = DateTime.Now;
		for (int i = m_buffInfos.Count - 1; i >= 0; --i)
		{
			DateTime endTime;
			if (DateTime.TryParse(m_buffInfos[i].m_endTime, out endTime) && endTime <= now)
			{
				m_buffInfos.RemoveAt(i);
			}
		}
	}

	public bool IsGetAssistBuff(int buffIndex)
	{
		for (int i = 0; i < m_buffInfos.Count; ++i)
		{
			if ((int)m_buffInfos[i].m_buffIndex == buffIndex)
				return true;
		}

		return false;
	}

	private bool IsGetAssistBuffByType(string type)
	{
		for (int i = 0; i < m_buffInfos.Count; ++i)
		{
			KAssistBuffData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetAssistBuffData((int)m_buffInfos[i].m_buffIndex);
			if (null != data && data.m_type == type)
				return true;
		}

		return false;
	}

	public bool IsBonusExp2()
	{
		return IsGetAssistBuffByType(ASSIST_BONUS_EXP_2);
	}

	public bool IsBonusExp3()
	{
		return IsGetAssistBuffByType(ASSIST_BONUS_EXP_3);
	}

	public bool IsInfinityConsumable()
	{
		return IsGetAssistBuffByType(ASSIST_INFINITY_CONSUMABLE);
	}

	public bool IsNewClimbingKing()
	{
		return IsGetAssistBuffByType(ASSIST_NEW_CLIMBING_KING);
	}

	//=====================================
	// 컨텐츠

	/// <summary>
	/// A lobby content (1 level dungeon, 2 cube, 3 tower, 4 PvP, 6 runes) opens once the hero has
	/// cleared the floor ConfigData gives it (m_contentsFloors, contents 1-6 in order).
	/// </summary>
	public bool IsPossibleContents(int contentsIndex)
	{
		int[] floors = KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_contentsFloors;
		return null != m_currentChampion && (int)m_currentChampion.m_clearFloorNumber >= floors[contentsIndex - 1];
	}

	/// <summary>
	/// True once the page like reward has been recorded for the account.
	/// </summary>
	public bool IsGoodFacebook()
	{
		return null != m_commonAccountContents && 0 != m_commonAccountContents.m_faceBookEventStatus;
	}
}
