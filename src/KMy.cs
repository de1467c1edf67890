/*
 * Keeps the local player's client-side state in a singleton: the user object, the selected item
 * id, instance-world records, guild info objects and guild holy item progress keyed by piece type.
 * Init has to run first, because User, ChampInfo, GetSelectItem and the item lookups dereference
 * m_user without a null check. Guild data comes in through the Set methods and is read by
 * IsJoinGuild, IsGuildMaster and GetNickName. IsNewRegisterItembook checks the KDataManager holy
 * item table against the warehouse and the champion's collected book entries.
 */
using UnityEngine;
using System.Collections.Generic;
using TypeDefine;
using CodeStage.AntiCheat.ObscuredTypes;

public class KMy : KMonoSingletonGeneratable<KMy>
{
	KUser						m_user;
	/// <summary>
	/// When filled through AddInstanceWorldInfo this holds at most one entry per
	/// m_instanceWorldType, because a second add of the same type updates the stored entry in
	/// place.
	/// </summary>
	List<W2InstanceWorldInfo>	m_instanceWorldInfos = new List<W2InstanceWorldInfo>();

	/// <summary>
	/// GetSelectItem matches this against the m_ID of items in the user's warehouse.
	/// </summary>
	public ulong					m_selectItemID;
	public ulong					m_instanceWorldId;
	public int						m_gambleFeverCount;
	public int						m_secretDugenLevel;

	W2BaseGuildInfo				m_myGuildBaseInfo;
	W2GuildInfo					m_myGuildInfo;
	W2GuildDungeon				m_myGuildDungeonInfo;

	public int						m_currentGuildDungeonLevel;

	public int						m_gainPieceType;
	public int						m_gainPieceCount;
	public Dictionary<int, KGuildHolyItem> m_guildHolyItems = new Dictionary<int, KGuildHolyItem>();

	public KUser User
	{
		get
		{
			return m_user;
		}
	}

	public KChampionInfo ChampInfo
	{
		get
		{
			// Every read copies the equipped skin index from User onto the champion before
			// returning it, so callers get the current skin.
			m_user.m_currentChampion.m_equipedSkinIndex = User.GetEquipedSkinIndex();
			return m_user.m_currentChampion;
		}
	}

	public W2BaseGuildInfo MyGuildBaseInfo
	{
		get { return m_myGuildBaseInfo; }
	}
	public W2GuildInfo MyGuildInfo
	{
		get { return m_myGuildInfo; }
	}
	public W2GuildDungeon MyGuildDungeonInfo
	{
		get { return m_myGuildDungeonInfo; }
	}

	public bool Init()
	{
		if (null == m_user)
			m_user = new KUser();

		return true;
	}

	public KItem GetSelectItem()
	{
		for (int i = 0; i < m_user.m_warehouse.Count; i++)
		{
			KItem item = m_user.m_warehouse[i];
			if (item.m_ID == m_selectItemID)
				return item;
		}
		return null;
	}

	/// <summary>
	/// Only the first entry with the id is removed. Returning straight after Remove keeps the loop
	/// from running on over the changed list.
	/// </summary>
	public void RemoveInstanceWorldInfo(ulong worldID)
	{
		for (int i = 0; i < m_instanceWorldInfos.Count; i++)
		{
			W2InstanceWorldInfo info = m_instanceWorldInfos[i];

			if (info.m_instanceWorldId == worldID)
			{
				m_instanceWorldInfos.Remove(info);
				return;
			}
		}
	}

	/// <summary>
	/// Acts as an upsert by type. For example, if a type 2 entry with id 10 is stored and an info
	/// of type 2 with id 11 arrives, the stored object now has id 11, the count is unchanged and
	/// the passed object is not kept.
	/// </summary>
	public void AddInstanceWorldInfo(W2InstanceWorldInfo info)
	{
		W2InstanceWorldInfo han = GetInstanceWorldInfo((uint)info.m_instanceWorldType);
		if (null == han)
		{
			m_instanceWorldInfos.Add(info);
		}
		else
		{
			han.m_instanceWorldId = info.m_instanceWorldId;
			han.m_instanceWorldType = info.m_instanceWorldType;
			han.m_ownerUser = info.m_ownerUser;
			han.m_createdTime = info.m_createdTime;
			han.m_endTime = info.m_endTime;
		}
	}

	public W2InstanceWorldInfo GetInstanceWorldInfoByID(ulong ID)
	{
		for (int i = 0; i < m_instanceWorldInfos.Count; i++)
		{
			W2InstanceWorldInfo info = m_instanceWorldInfos[i];
			if (info.m_instanceWorldId == ID)
				return info;
		}
		return null;
	}

	public W2InstanceWorldInfo GetInstanceWorldInfo(uint type)
	{
		for (int i = 0; i < m_instanceWorldInfos.Count; i++)
		{
			W2InstanceWorldInfo info = m_instanceWorldInfos[i];
			if (info.m_instanceWorldType == type)
				return info;
		}
		return null;
	}

	/// <summary>
	/// Searches the user's items first, then the current champion's equipped items, and returns
	/// null when neither has the id.
	/// </summary>
	public KItem GetItemByItemID(ulong ID)
	{
		KItem item = User.GetItemByItemID(ID);
		if (null == item)
			item = ChampInfo.GetEquipItem(ID);

		return item;
	}

	/// <summary>
	/// First collects, keyed by m_itemIndex, the holy item rows whose book entry (m_idx) is not yet
	/// collected. It skips rows with item index 0. Dictionary.Add needs these keys to be distinct,
	/// and a repeat throws. It then returns true at the first identified, non-consumable warehouse
	/// item whose m_index is among them.
	/// </summary>
	public bool IsNewRegisterItembook()
	{
		Dictionary<int, KHolyItemData> temp = new Dictionary<int, KHolyItemData>();
		for (int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_holyItemDataTable.Count; i++)
		{
			KHolyItemData data = KMonoSingletonGeneratable<KDataManager>.Instance.m_holyItemDataTable[i];
			if (data.m_itemIndex == 0)
				continue;

			if (false == IsRegisterItem(data.m_idx))
			{
				temp.Add(data.m_itemIndex, data);
			}
		}

		for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse.Count; i++)
		{
			KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse[i];
			if (item.GetCategory() == eITEM_CATEGORY.CONSUMABLE)
				continue;
			if (!item.m_identify)
				continue;

			KHolyItemData data;
			if (temp.TryGetValue((int)item.m_index, out data))
				return true;
		}

		return false;
	}

	/// <summary>
	/// Compares idx with m_bookIndex of each collected entry on the current champion. An empty list
	/// gives false.
	/// </summary>
	bool IsRegisterItem(int idx)
	{
		for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_collectedItemBookInfo.Count; i++)
		{
			W2CollectedItemBookInfo info = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_collectedItemBookInfo[i];
			if (info.m_bookIndex == idx)
				return true;
		}

		return false;
	}

	public void SetMyGuildBaseInfo(W2BaseGuildInfo baseInfo)
	{
		m_myGuildBaseInfo = baseInfo;
	}

	public void SetMyGuildInfo(W2GuildInfo info)
	{
		m_myGuildInfo = info;
	}

	public void SetMyGuildDungeonInfo(W2GuildDungeon info)
	{
		m_myGuildDungeonInfo = info;
	}

	public string GetNickName()
	{
		string s;

		if (IsJoinGuild())
		{
			s = KString.Format("<{0}> {1}", m_myGuildInfo.m_guildName, User.m_name);
		}
		else
		{
			s = User.m_name;
		}

		// The limit counts the guild prefix too. With guild "Alpha", "<Alpha> " takes 8
		// characters, so an 18-character name gives 26 and the method returns an empty string.
		if (s.Length > 25)
			return string.Empty;

		return s;
	}

	/// <summary>
	/// Only the full guild info is dropped, and the base and dungeon info stay. IsJoinGuild then
	/// returns false because m_myGuildInfo is null.
	/// </summary>
	public void ClearGuildInfo()
	{
		m_myGuildInfo = null;
	}

	/// <summary>
	/// Reports a guild only when three conditions hold: the base info has a nonzero guild id, the
	/// full info exists, and its guild id is also nonzero.
	/// </summary>
	public bool IsJoinGuild()
	{
		if (m_myGuildBaseInfo.m_guildId == 0)
			return false;

		if (m_myGuildInfo == null)
			return false;

		if (m_myGuildInfo.m_guildId == 0)
			return false;

		return true;
	}

	public bool IsGuildMaster()
	{
		if (m_myGuildInfo == null)
			return false;

		// The player is master only when the guild's owner hero id equals the current champion's
		// m_ID.
		if (m_myGuildInfo.m_guildOwnerHeroId != KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_ID)
			return false;

		return true;
	}

	/// <summary>
	/// The first call for a piece type creates and stores the entry. Later calls overwrite that
	/// same object, so references held by callers see the update. Values are stored as
	/// ObscuredULong/ObscuredInt.
	/// </summary>
	public void SetGuildHolyItemInfo(W2GuildHolyItem item)
	{
		KGuildHolyItem itemInfo;
		if (false == m_guildHolyItems.TryGetValue(item.m_pieceType, out itemInfo))
		{
			itemInfo = new KGuildHolyItem();
			m_guildHolyItems.Add(item.m_pieceType, itemInfo);
		}

		itemInfo.m_guildId = (ObscuredULong)item.m_guildId;
		itemInfo.m_pieceType = (ObscuredInt)item.m_pieceType;
		itemInfo.m_accumPieceCount = (ObscuredULong)item.m_accumPieceCount;
	}

	public KGuildHolyItem GetGuildHolyItem(int pieceType)
	{
		KGuildHolyItem itemInfo;
		// When pieceType has no entry, TryGetValue leaves itemInfo null and null is returned.
		m_guildHolyItems.TryGetValue(pieceType, out itemInfo);
		return itemInfo;
	}

}
