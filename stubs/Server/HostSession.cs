// Stand-in game server: the host server's side of one connection: the request handler table, replies and pushes, keep-alive.
//
// How to add a host request handler: write a new file HostSession.<Feature>.cs with
//
//     using HS_C_Packet;
//     using PelveVio;
//     namespace Server
//     {
//         public partial class HostSession
//         {
//             [HostHandler(HS_C_Protocol.C2HS_SELL_ITEM)]
//             private void OnSellItem(ref PacketReader reader)
//             {
//                 PKT_C2HS_SELL_ITEM pkt = new PKT_C2HS_SELL_ITEM(ref reader);
//                 ... check and change m_account (AccountState) / m_server.State ...
//                 Push(HS_C_Protocol.HS2C_CURRENT_MONEY, money.Serialize);          // head 0
//                 Reply(pkt.m_taskId, HS_C_Protocol.HS2C_SELL_ITEM, reply.Serialize);  // head 1 ends the task
//             }
//         }
//     }
//
// The table is filled once from every HostSession method marked [HostHandler(code)] (one per
// code); nothing else needs editing. A handler runs under the state lock and only once the
// connection is signed in (m_account set), unless the attribute has BeforeLogin = true. Answer
// every request a task waits for with Reply (the request's m_taskId or m_tranTaskId), companion
// data first with Push; validate what the client sends and answer with the packet's error result.
// Feature state goes in partial class AccountState / ServerState files of the feature.
// Table rows: ServerTables.Get("SHOP").FindRow(index), ServerTables.FindItem(itemIndex); new items:
// m_account.CreateItem(itemIndex, count, origin) (a new id); other players: m_server.HostSessions().
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reflection;
using HS_C_Packet;
using PelveVio;

namespace Server
{
	/// <summary>
	/// Marks a HostSession method <c>void M(ref PacketReader reader)</c> as the handler of a
	/// client-to-host code.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class HostHandlerAttribute : Attribute
	{
		public HS_C_Protocol	m_code;

		/// <summary>
		/// The handler also runs before USER_LOGIN / USER_RE_LOGIN (version check, login,
		/// keep-alive).
		/// </summary>
		public bool				BeforeLogin;

		public HostHandlerAttribute(HS_C_Protocol code)
		{
			m_code = code;
		}
	}

	public partial class HostSession : ServerConnection
	{
		private delegate void Handler(HostSession session, ref PacketReader reader);

		private class HandlerEntry
		{
			public Handler		m_handler;
			public bool			m_beforeLogin;
		}

		private static Dictionary<ushort, HandlerEntry>		ms_handlers = BuildHandlers();

		/// <summary>
		/// The account this connection is signed in as, or null before login.
		/// </summary>
		protected AccountState		m_account;

		private DateTime			m_nextKeepAlive = DateTime.MaxValue;

		public HostSession(StandInServer server, Socket socket) : base(server, socket)
		{
		}

		public AccountState Account
		{
			get { return m_account; }
		}

		protected override string Name
		{
			get { return "host"; }
		}

		protected override string CodeName(ushort code)
		{
			return ((HS_C_Protocol)code).ToString();
		}

		/// <summary>
		/// The reply that ends the client's task: head 1 with the request's task id.
		/// </summary>
		public void Reply(uint taskId, HS_C_Protocol code, PacketBody body)
		{
			SendReply(taskId, (ushort)code, body);
		}

		/// <summary>
		/// A head-0 message to the client's receiver (companion lists, pushes); body may be null
		/// for the empty ones (…_END).
		/// </summary>
		public void Push(HS_C_Protocol code, PacketBody body)
		{
			SendPush((ushort)code, body);
		}

		/// <summary>
		/// Tells the client it is kicked (HS2C_SESSION_KICKED, a KICKCODE index), signs this
		/// connection out and closes it.
		/// </summary>
		public void Kick(byte kickCode)
		{
			Push(HS_C_Protocol.HS2C_SESSION_KICKED, new PKT_HS2C_SESSION_KICKED(ref kickCode).Serialize);
			SignOut();
			Close();
		}

		public override void Tick(DateTime now)
		{
			if (now >= m_nextKeepAlive)
			{
				m_nextKeepAlive = now + m_server.KeepAliveInterval;
				Push(HS_C_Protocol.HS2C_KEEP_ALIVE, null);
			}
		}

		protected override void OnClosed()
		{
			SignOut();
		}

		/// <summary>
		/// Binds the connection to account, kicking another connection signed in as it.
		/// </summary>
		protected void SignIn(AccountState account)
		{
			SignOut();
			if (account.m_session != null && account.m_session != this)
			{
				account.m_session.Kick(1);
			}
			account.m_session = this;
			m_account = account;
		}

		private void SignOut()
		{
			if (m_account != null && m_account.m_session == this)
			{
				m_account.m_session = null;
			}
			m_account = null;
		}

		/// <summary>
		/// Starts the keep-alive once the key has been exchanged.
		/// </summary>
		protected void StartKeepAlive()
		{
			m_nextKeepAlive = DateTime.UtcNow + m_server.KeepAliveInterval;
		}

		protected override void Dispatch(ushort code, ref PacketReader reader)
		{
			HandlerEntry entry;
			if (!ms_handlers.TryGetValue(code, out entry))
			{
				m_server.Trace("host: no handler for " + CodeName(code));
				return;
			}
			if (!entry.m_beforeLogin && m_account == null)
			{
				m_server.Trace("host: " + CodeName(code) + " before login, dropped");
				return;
			}
			entry.m_handler(this, ref reader);
		}

		private static Dictionary<ushort, HandlerEntry> BuildHandlers()
		{
			Dictionary<ushort, HandlerEntry> handlers = new Dictionary<ushort, HandlerEntry>();
			MethodInfo[] methods = typeof(HostSession).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			for (int i = 0; i < methods.Length; ++i)
			{
				HostHandlerAttribute attribute = methods[i].GetCustomAttribute<HostHandlerAttribute>();
				if (attribute == null)
				{
					continue;
				}
				ushort code = (ushort)attribute.m_code;
				if (handlers.ContainsKey(code))
				{
					throw new InvalidOperationException("two host handlers for " + attribute.m_code);
				}
				HandlerEntry entry = new HandlerEntry();
				entry.m_handler = (Handler)Delegate.CreateDelegate(typeof(Handler), null, methods[i]);
				entry.m_beforeLogin = attribute.BeforeLogin;
				handlers.Add(code, entry);
			}
			return handlers;
		}
	}
}
