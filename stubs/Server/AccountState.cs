// Stand-in game server: one account's state (sign-in, nickname, language, currencies, hero, lists sent at login); feature files extend it as partial class.
using System;
using System.Collections.Generic;
using TypeDefine;

namespace Server
{
	/// <summary>
	/// One account, keyed by the name the client signs in with (the sign-in stand-in's account).
	/// The game's own wire types hold the values, so what is kept is what is sent: m_info is the
	/// AccountInfo of HS2C_GET_MY_ACCOUNT_INFO (nickname, currencies, language, quest,
	/// tutorials...), m_hero the HeroInfo of HS2C_GET_MY_HERO_INFO (level, exp, floors, presets,
	/// bag slots...). Items are in AccountState.Items.cs. A feature adds its own fields in its own
	/// <c>partial class AccountState</c> file.
	/// </summary>
	public partial class AccountState
	{
		public ServerState							m_server;

		public ulong								m_accountId;
		public string								m_loginName;

		/// <summary>
		/// The terms were accepted (C2FR_CLAUSE_CHECK); FR2C_AUTH_CHECK_NEW's clauseCheck.
		/// </summary>
		public bool									m_clauseAccepted;

		public AccountInfo							m_info = new AccountInfo();

		/// <summary>
		/// Null until the first hero is made (C2HS_INIT_NEW_VI); until then login answers 4
		/// (language and nickname first).
		/// </summary>
		public HeroInfo								m_hero;

		public List<W2MercenaryInfo>				m_mercenaries = new List<W2MercenaryInfo>();
		public List<W2AchievementInfo>				m_achievements = new List<W2AchievementInfo>();
		public List<W2RuneElementInfo>				m_runeElements = new List<W2RuneElementInfo>();
		public List<W2BuffInfo>						m_buffs = new List<W2BuffInfo>();
		public List<W2CollectedItemBookInfo>		m_itemBook = new List<W2CollectedItemBookInfo>();

		/// <summary>
		/// Bought growth packages (HS2C_PACKAGE_STATUS_INFO).
		/// </summary>
		public List<W2PackageInfo>					m_packages = new List<W2PackageInfo>();

		/// <summary>
		/// Event rewards already taken (HS2C_GET_EVENT_RECOMPENSE).
		/// </summary>
		public List<W2EventRecompenseInfo>			m_eventRecompenses = new List<W2EventRecompenseInfo>();

		/// <summary>
		/// The challenge tower seasons (HS2C_GET_MY_CHALLENGE_TOWER_INFO); a new account has no
		/// last-season reward to claim (flag 1).
		/// </summary>
		public W2SeasonContentsPrevSeasonInfo		m_towerPrevSeason = new W2SeasonContentsPrevSeasonInfo { m_rewardFlag = 1 };
		public W2SeasonContentsCurrSeasonInfo		m_towerCurrSeason = new W2SeasonContentsCurrSeasonInfo();

		// The login ticket the front server issued (FR2C_W2_SERVER_INFO) and the host's token.
		public int									m_otpKey;
		public uint									m_hostRoomId;
		public string								m_gameToken;

		/// <summary>
		/// The host session signed in as this account, or null.
		/// </summary>
		public HostSession							m_session;

		public AccountState(ServerState server, ulong accountId, string loginName)
		{
			m_server = server;
			m_accountId = accountId;
			m_loginName = loginName;

			m_info.m_accountId = accountId;
			m_info.m_dbid = (int)(accountId % 1000000);
			m_info.m_storageCount = WorldDefine.WAREHOUSE_SLOT_MAX_COUNT;	// one warehouse page of slots
			m_info.m_updateNickNameTime = ServerState.FormatTime(server.Now);
			m_info.m_isSeason1User = 0;

			ServerTable quests = ServerTables.Get("QUEST");
			if (quests != null && quests.m_rows.Count > 0)
			{
				m_info.m_questIndex = quests.GetInt(quests.m_rows[0], "m_index");
			}
			// A new hero starts with a few portal scrolls to enter the first floors.
			CreateItem(KUser.PORTAL_INDEX, 5, 1);
		}

		/// <summary>
		/// The nickname rule: 2 to 12 characters, letters and digits only, no banned fragment
		/// (SLANG_ID, ignoring case).
		/// </summary>
		public static bool IsValidNickName(string nickName)
		{
			if (string.IsNullOrEmpty(nickName) || nickName.Length < 2 || nickName.Length > 12)
			{
				return false;
			}
			for (int i = 0; i < nickName.Length; ++i)
			{
				if (!char.IsLetterOrDigit(nickName[i]))
				{
					return false;
				}
			}
			ServerTable slang = ServerTables.Get("SLANG_ID");
			if (slang != null)
			{
				string lower = nickName.ToLowerInvariant();
				for (int i = 0; i < slang.m_rows.Count; ++i)
				{
					string word = slang.m_rows[i][0].ToLowerInvariant();
					if (word.Length > 0 && lower.Contains(word))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Makes the first hero from UNIT_CHAMP's row heroIndex: its base stats, bag slots and
		/// starting weapon (equipped in preset 1). False if the table has no such hero.
		/// </summary>
		public bool CreateHero(uint heroIndex, string nickName)
		{
			ServerTable champs = ServerTables.Get("UNIT_CHAMP");
			string[] row = champs != null ? champs.FindRow((int)heroIndex) : null;
			if (row == null)
			{
				return false;
			}

			HeroInfo hero = new HeroInfo();
			hero.m_heroId = m_server.NewHeroId();
			hero.m_accountId = m_accountId;
			hero.m_heroIndex = heroIndex;
			hero.m_exp = 0;
			hero.m_travelBagSlotCount = champs.GetInt(row, "m_inventorySlotCount");
			hero.m_isMain = 1;
			hero.m_heroLevel = 1;
			hero.m_statPoint = 0;
			hero.m_presetCount = 1;
			hero.m_selectedPresetIndex = 1;
			hero.m_selectedPvPPresetIndex1 = 1;
			hero.m_selectedPvPPresetIndex2 = 1;
			hero.m_statusInfo.m_str = champs.GetInt(row, "m_str");
			hero.m_statusInfo.m_vit = champs.GetInt(row, "m_vit");
			hero.m_statusInfo.m_dex = champs.GetInt(row, "m_dex");
			hero.m_statusInfo.m_int = champs.GetInt(row, "m_int");
			m_hero = hero;
			m_info.m_name = nickName;

			int weaponIndex = champs.GetInt(row, "m_weaponIndex");
			if (weaponIndex != 0)
			{
				W2Item weapon = CreateItem((uint)weaponIndex, 1, 1);
				if (weapon != null)
				{
					weapon.m_presetIndex = 1;
					weapon.m_equipSlot = (byte)(eITEM_SLOT.WEAPON + 1);
				}
			}
			return true;
		}
	}
}
