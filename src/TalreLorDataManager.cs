using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Account-wide values from the front server (guest flag, server group, iOS review flag), the
/// rune finders list and the language and currency codes derived from the settings.
/// </summary>
public class TalreLorDataManager : KMonoSingletonGeneratable<TalreLorDataManager>
{
	public int		m_isGuest;
	public int		m_serverGroupID;
	public bool		m_isInspectIos;

	// Rune (word) index -> nick of the first player who found it.
	Dictionary<int, string> m_runeFinders = new Dictionary<int, string>();

	public void AddRuneFinderInfo(TypeDefine.W2RuneFinderInfo info)
	{
		m_runeFinders[info.m_buffIndex] = info.m_nickName;
	}

	/// <summary>
	/// Empty when nobody has found it yet.
	/// </summary>
	public string GetRuneFinderNick(int index)
	{
		string nick;
		if (m_runeFinders.TryGetValue(index, out nick) && null != nick)
			return nick;

		return string.Empty;
	}

	public bool IsInspectIosServer()
	{
		return m_isInspectIos;
	}

	/// <summary>
	/// Maps the device language to a language code (0 Korean, 1 English, 2 simplified Chinese, 3
	/// traditional Chinese, 4 Japanese); other languages give 1.
	/// </summary>
	public int GetGlobalLanguageCode()
	{
		switch (Application.systemLanguage)
		{
		case SystemLanguage.Korean: return 0;
		case SystemLanguage.Japanese: return 4;
		case SystemLanguage.ChineseSimplified: return 2;
		case SystemLanguage.ChineseTraditional: return 3;
		default: return 1;
		}
	}

	/// <summary>
	/// The current language as the code the billing server takes.
	/// </summary>
	public string GetLanguageCode()
	{
		switch (KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex)
		{
		case 0: return "ko";
		case 2: return "zh-CN";
		case 3: return "zh-TW";
		case 4: return "ja";
		default: return "en";
		}
	}

	/// <summary>
	/// Currency sign shown beside cash prices, by the current language.
	/// </summary>
	public string GetmonetaryUnitbyUserInfo()
	{
		switch (KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex)
		{
		case 0: return "\u20a9";
		case 2: return "\u00a5";
		case 3: return "NT$";
		case 4: return "\u00a5";
		default: return "$";
		}
	}
}
