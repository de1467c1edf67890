using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Small local saves kept in PlayerPrefs: the chat ban list, the ids of items not looked at yet and
/// the item-use sequence number. Also holds the current map and its monster counts.
/// </summary>
public class KIOSystem : KMonoSingletonGeneratable<KIOSystem>
{
	const string KEY_BAN_LIST		= "BAN_LIST";
	const string KEY_NEW_ITEMS		= "NEW_ITEMS";
	const string KEY_UNIQUE_INDEX	= "UNIQUE_INDEX";

	const int BAN_MAX_COUNT			= 20;

	List<string>		m_banList = new List<string>();
	List<ulong>			m_newItems = null;

	public int CurrentMap { get; set; }
	public int CurrentBossCount { get; set; }
	public int CurrentMonsterCount { get; set; }

	//=====================================
	// 차단 목록

	/// <summary>
	/// Loads the saved ban list and hands every nick to the chatting manager.
	/// </summary>
	public void InitBanList()
	{
		m_banList = Split(PlayerPrefs.GetString(KEY_BAN_LIST, string.Empty));

		for (int i = 0; i < m_banList.Count; ++i)
		{
			if (false == KMonoSingletonGeneratable<KChattingManager>.Instance.IsBanNick(m_banList[i]))
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddBanNick(m_banList[i]);
		}
	}

	/// <summary>
	/// 0 added and saved, 1 already listed, 2 the list is full.
	/// </summary>
	public int AddBan(string nick)
	{
		if (m_banList.Contains(nick))
			return 1;

		if (m_banList.Count >= BAN_MAX_COUNT)
			return 2;

		m_banList.Add(nick);
		SaveBanList();
		return 0;
	}

	public void ReleaseBan(string nick)
	{
		if (m_banList.RemoveAll(x => x == nick) > 0)
			SaveBanList();
	}

	private void SaveBanList()
	{
		PlayerPrefs.SetString(KEY_BAN_LIST, string.Join("\n", m_banList.ToArray()));
		PlayerPrefs.Save();
	}

	//=====================================
	// 새 아이템

	/// <summary>
	/// Marks a just received item as new until its detail is opened.
	/// </summary>
	public void SaveItemID(ulong itemID)
	{
		List<ulong> items = NewItems;
		if (items.Contains(itemID))
			return;

		items.Add(itemID);
		SaveNewItems();
	}

	public bool IsNewItem(ulong itemID)
	{
		return NewItems.Contains(itemID);
	}

	public void RemoveNewItem(ulong itemID)
	{
		if (NewItems.Remove(itemID))
			SaveNewItems();
	}

	private List<ulong> NewItems
	{
		get
		{
			if (null == m_newItems)
			{
				m_newItems = new List<ulong>();
				List<string> saved = Split(PlayerPrefs.GetString(KEY_NEW_ITEMS, string.Empty));
				for (int i = 0; i < saved.Count; ++i)
				{
					ulong id;
					if (ulong.TryParse(saved[i], out id))
						m_newItems.Add(id);
				}
			}
			return m_newItems;
		}
	}

	private void SaveNewItems()
	{
		List<string> ids = new List<string>();
		for (int i = 0; i < m_newItems.Count; ++i)
			ids.Add(m_newItems[i].ToString());

		PlayerPrefs.SetString(KEY_NEW_ITEMS, string.Join("\n", ids.ToArray()));
		PlayerPrefs.Save();
	}

	//=====================================

	/// <summary>
	/// The next item-use sequence number, kept across runs.
	/// </summary>
	public int GetUniqueIndex()
	{
		int index = PlayerPrefs.GetInt(KEY_UNIQUE_INDEX, 0) + 1;
		PlayerPrefs.SetInt(KEY_UNIQUE_INDEX, index);
		PlayerPrefs.Save();
		return index;
	}

	private static List<string> Split(string text)
	{
		List<string> list = new List<string>();
		if (string.IsNullOrEmpty(text))
			return list;

		string[] parts = text.Split('\n');
		for (int i = 0; i < parts.Length; ++i)
		{
			if (false == string.IsNullOrEmpty(parts[i]))
				list.Add(parts[i]);
		}
		return list;
	}
}
