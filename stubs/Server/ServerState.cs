// Stand-in game server: the in-memory state of the whole server (accounts, id counters, clock, server-wide lists); feature files extend it as partial class.
using System;
using System.Collections.Generic;
using TypeDefine;

namespace Server
{
	/// <summary>
	/// Everything the servers hold, shared by the front and the host. Handlers run under
	/// SyncRoot, so they read and change it freely; code outside a handler (tests) locks SyncRoot.
	/// A feature adds its server-wide data in its own <c>partial class ServerState</c> file.
	/// </summary>
	public partial class ServerState
	{
		public readonly object							SyncRoot = new object();

		private Dictionary<string, AccountState>		m_accountsByName = new Dictionary<string, AccountState>(StringComparer.Ordinal);
		private Dictionary<ulong, AccountState>			m_accountsById = new Dictionary<ulong, AccountState>();

		private ulong									m_lastAccountId = 1000000;
		private ulong									m_lastHeroId = 2000000;
		private ulong									m_lastItemId = 3000000;
		private ulong									m_lastMercenaryId = 4000000;
		private int										m_lastTicket;

		/// <summary>
		/// The server's clock (local time, as the client's timestamps expect). Tests may replace
		/// it to fix the time.
		/// </summary>
		public Func<DateTime>							Clock = delegate { return DateTime.Now; };

		/// <summary>
		/// The buffs that count for everybody (HS2C_GET_GLOBAL_BUFF_LIST).
		/// </summary>
		public List<W2BuffInfo>							m_globalBuffs = new List<W2BuffInfo>();

		/// <summary>
		/// Who found each rune first (HS2C_GET_RUNE_FINDER_LIST).
		/// </summary>
		public List<W2RuneFinderInfo>					m_runeFinders = new List<W2RuneFinderInfo>();

		/// <summary>
		/// The running events and their daily reward items (HS2C_GET_EVENT_LIST / _ITEMS).
		/// </summary>
		public List<EventInfo>							m_events = new List<EventInfo>();
		public List<W2EventItem>						m_eventItems = new List<W2EventItem>();

		/// <summary>
		/// The notices (HS2C_NOTICE_MSG) and the "new features" list (HS2C_NEW_FEATURE_MSG).
		/// </summary>
		public List<W2NoticeData>						m_notices = new List<W2NoticeData>();
		public List<KNoticeInfoManager.NewFeature>		m_newFeatures = new List<KNoticeInfoManager.NewFeature>();

		public DateTime Now
		{
			get { return Clock(); }
		}

		/// <summary>
		/// A time as the client parses it (DateTime.Parse).
		/// </summary>
		public static string FormatTime(DateTime time)
		{
			return time.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		}

		public IEnumerable<AccountState> Accounts
		{
			get { return m_accountsById.Values; }
		}

		public AccountState FindAccount(string loginName)
		{
			AccountState account;
			m_accountsByName.TryGetValue(loginName, out account);
			return account;
		}

		public AccountState FindAccount(ulong accountId)
		{
			AccountState account;
			m_accountsById.TryGetValue(accountId, out account);
			return account;
		}

		/// <summary>
		/// The account signed in under loginName, made on its first sign-in.
		/// </summary>
		public AccountState GetOrCreateAccount(string loginName)
		{
			AccountState account = FindAccount(loginName);
			if (account == null)
			{
				account = new AccountState(this, ++m_lastAccountId, loginName);
				m_accountsByName.Add(loginName, account);
				m_accountsById.Add(account.m_accountId, account);
			}
			return account;
		}

		/// <summary>
		/// Lets loginName sign in to account too (a guest record linked to Game Center), unless
		/// loginName has an account of its own.
		/// </summary>
		public void LinkAccount(string loginName, AccountState account)
		{
			m_accountsByName.TryAdd(loginName, account);
		}

		/// <summary>
		/// The account whose hero bears this nickname (case-insensitive), or null.
		/// </summary>
		public AccountState FindAccountByNickName(string nickName)
		{
			foreach (AccountState account in m_accountsById.Values)
			{
				if (account.m_info.m_name != null && string.Equals(account.m_info.m_name, nickName, StringComparison.OrdinalIgnoreCase))
				{
					return account;
				}
			}
			return null;
		}

		public ulong NewHeroId()
		{
			return ++m_lastHeroId;
		}

		/// <summary>
		/// A new item id, unique on the server.
		/// </summary>
		public ulong NewItemId()
		{
			return ++m_lastItemId;
		}

		public ulong NewMercenaryId()
		{
			return ++m_lastMercenaryId;
		}

		/// <summary>
		/// A new login ticket number (otp keys and game tokens come from it).
		/// </summary>
		public int NewTicket()
		{
			return ++m_lastTicket;
		}
	}
}
