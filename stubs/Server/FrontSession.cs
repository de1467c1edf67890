// Stand-in game server: the front server's side of one connection (version check, key exchange, sign-in, terms, entering the world, ping/pong).
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using FR_C_Packet;
using PelveVio;

namespace Server
{
	/// <summary>
	/// The front server: C2FR_CHECK_VERSION_NEW → FR2C_CHECK_VERSION + FR2C_CIPHER_KEY;
	/// C2FR_AUTH_CHECK_*_NEW → FR2C_AUTH_CHECK_NEW (head 1, clauseCheck from the account);
	/// C2FR_CLAUSE_CHECK → FR2C_CLAUSE_CHECK; C2FR_ENTER_W2_WORLD → FR2C_W2_SERVER_INFO (head 0,
	/// the host's address and a login ticket) then FR2C_ENTER_W2_WORLD (head 1). It sends
	/// FR2C_PONG once per keep-alive interval after the key and after each C2FR_PING.
	/// </summary>
	public class FrontSession : ServerConnection
	{
		/// <summary>
		/// The packet version the client sends (KNetwork.OnConnectedFrontServer).
		/// </summary>
		public const int PacketVersion = 1140;

		/// <summary>
		/// The only server group (KServerWindow shows one entry, index 1).
		/// </summary>
		public const ushort ServerGroup = 1;

		private AccountState		m_account;
		private bool				m_keySent;
		private DateTime			m_nextPong = DateTime.MaxValue;

		public FrontSession(StandInServer server, Socket socket) : base(server, socket)
		{
		}

		protected override string Name
		{
			get { return "front"; }
		}

		protected override string CodeName(ushort code)
		{
			return ((FR_C_Protocol)code).ToString();
		}

		public override void Tick(DateTime now)
		{
			if (now >= m_nextPong)
			{
				m_nextPong = DateTime.MaxValue;
				byte result = 0;
				SendPush((ushort)FR_C_Protocol.FR2C_PONG, new PKT_FR2C_PONG(ref result).Serialize);
			}
		}

		protected override void Dispatch(ushort code, ref PacketReader reader)
		{
			switch ((FR_C_Protocol)code)
			{
			case FR_C_Protocol.C2FR_CHECK_VERSION_NEW:
				OnCheckVersion(new PKT_C2FR_CHECK_VERSION_NEW(ref reader));
				return;
			case FR_C_Protocol.C2FR_PING:
				new PKT_C2FR_PING(ref reader);
				if (m_keySent)
				{
					m_nextPong = DateTime.UtcNow + m_server.KeepAliveInterval;
				}
				return;
			}

			if (!m_keySent)
			{
				m_server.Trace("front: " + CodeName(code) + " before the key exchange, dropped");
				return;
			}

			switch ((FR_C_Protocol)code)
			{
			case FR_C_Protocol.C2FR_AUTH_CHECK_NEW:
				{
					PKT_C2FR_AUTH_CHECK_NEW pkt = new PKT_C2FR_AUTH_CHECK_NEW(ref reader);
					if (pkt.m_userId != null && m_server.State.m_guestDevices.Contains(pkt.m_userId))
					{
						// The device holds a guest record: the client asks to link it to Game Center.
						byte haveDevice = (byte)PKT_FR2C_AUTH_CHECK_NEW.Result.HAVE_DEVICE_INFO;
						int noClause = 0;
						bool noInspect = false;
						SendReply(pkt.m_taskId, (ushort)FR_C_Protocol.FR2C_AUTH_CHECK_NEW, new PKT_FR2C_AUTH_CHECK_NEW(ref haveDevice, ref noClause, ref noInspect).Serialize);
						break;
					}
					// Google sign-in: the account is the signed-in e-mail, the token its proof.
					OnAuthCheck(pkt.m_taskId, !string.IsNullOrEmpty(pkt.m_authToken) ? pkt.m_email : null);
					break;
				}
			case FR_C_Protocol.C2FR_AUTH_CHECK_GUEST_NEW:
				{
					PKT_C2FR_AUTH_CHECK_GUEST_NEW pkt = new PKT_C2FR_AUTH_CHECK_GUEST_NEW(ref reader);
					OnAuthCheck(pkt.m_taskId, pkt.m_deviceId);
					break;
				}
			case FR_C_Protocol.C2FR_AUTH_CHECK_IOS_NEW:
				{
					PKT_C2FR_AUTH_CHECK_IOS_NEW pkt = new PKT_C2FR_AUTH_CHECK_IOS_NEW(ref reader);
					OnAuthCheck(pkt.m_taskId, pkt.m_playerId);
					break;
				}
			case FR_C_Protocol.C2FR_AUTH_CHECK_DEV_NEW:
				{
					PKT_C2FR_AUTH_CHECK_DEV_NEW pkt = new PKT_C2FR_AUTH_CHECK_DEV_NEW(ref reader);
					OnAuthCheck(pkt.m_taskId, pkt.m_vendorId);
					break;
				}
			case FR_C_Protocol.C2FR_ACCOUNT_LINKED_IOS_NEW:
				{
					// Links the Game Center player to the device's guest record: this session and the
					// player's later sign-ins use that account.
					PKT_C2FR_ACCOUNT_LINKED_IOS_NEW pkt = new PKT_C2FR_ACCOUNT_LINKED_IOS_NEW(ref reader);
					AccountState account = m_server.State.FindAccount(pkt.m_deviceId);
					byte result = (byte)PKT_FR2C_AUTH_CHECK_NEW.Result.SUCCESS;
					if (account == null || string.IsNullOrEmpty(pkt.m_playerId))
					{
						result = (byte)PKT_FR2C_AUTH_CHECK_NEW.Result.AUTH_FAIL;
					}
					else
					{
						m_account = account;
						m_server.State.m_guestDevices.Remove(pkt.m_deviceId);
						m_server.State.LinkAccount(pkt.m_playerId, account);
					}
					int clauseCheck = (m_account != null && m_account.m_clauseAccepted) ? 1 : 0;
					bool inspect = false;
					SendReply(pkt.m_taskId, (ushort)FR_C_Protocol.FR2C_ACCOUNT_LINKED_IOS_NEW, new PKT_FR2C_ACCOUNT_LINKED_IOS_NEW(ref result, ref clauseCheck, ref inspect).Serialize);
					break;
				}
			case FR_C_Protocol.C2FR_DELETE_GUEST_INFO:
				{
					// The device's guest account is let go; the Game Center sign-in follows.
					PKT_C2FR_DELETE_GUEST_INFO pkt = new PKT_C2FR_DELETE_GUEST_INFO(ref reader);
					m_server.State.m_guestDevices.Remove(pkt.m_deviceId ?? "");
					byte result = 0;
					SendReply(pkt.m_taskId, (ushort)FR_C_Protocol.FR2C_DELETE_GUEST_INFO, new PKT_FR2C_DELETE_GUEST_INFO(ref result).Serialize);
					break;
				}
			case FR_C_Protocol.C2FR_CLAUSE_CHECK:
				{
					PKT_C2FR_CLAUSE_CHECK pkt = new PKT_C2FR_CLAUSE_CHECK(ref reader);
					byte result = (byte)PKT_FR2C_CLAUSE_CHECK.Result.UNKNOWN_ERROR;
					if (m_account != null)
					{
						m_account.m_clauseAccepted = true;
						result = (byte)PKT_FR2C_CLAUSE_CHECK.Result.SUCCESS;
					}
					SendReply(pkt.m_taskId, (ushort)FR_C_Protocol.FR2C_CLAUSE_CHECK, new PKT_FR2C_CLAUSE_CHECK(ref result).Serialize);
					break;
				}
			case FR_C_Protocol.C2FR_ENTER_W2_WORLD:
				OnEnterWorld(new PKT_C2FR_ENTER_W2_WORLD(ref reader));
				break;
			default:
				m_server.Trace("front: no handler for " + CodeName(code));
				break;
			}
		}

		private void OnCheckVersion(PKT_C2FR_CHECK_VERSION_NEW pkt)
		{
			if (pkt.m_packetVersion != PacketVersion)
			{
				byte result = (byte)PKT_FR2C_CHECK_VERSION.Result.INVALID_PROTOCOL_VERSION;
				SendPush((ushort)FR_C_Protocol.FR2C_CHECK_VERSION, new PKT_FR2C_CHECK_VERSION(ref result).Serialize);
				byte kick = (byte)PKT_FR2C_SESSION_KICKED.Result.LOW_VERSION;
				SendPush((ushort)FR_C_Protocol.FR2C_SESSION_KICKED, new PKT_FR2C_SESSION_KICKED(ref kick).Serialize);
				return;
			}
			byte ok = (byte)PKT_FR2C_CHECK_VERSION.Result.SUCCESS;
			SendPush((ushort)FR_C_Protocol.FR2C_CHECK_VERSION, new PKT_FR2C_CHECK_VERSION(ref ok).Serialize);
			SendCipherKey((ushort)FR_C_Protocol.FR2C_CIPHER_KEY, delegate (short index, List<byte> key) { return new PKT_FR2C_CIPHER_KEY(ref index, ref key).Serialize; });
			m_keySent = true;
			m_nextPong = DateTime.UtcNow + m_server.KeepAliveInterval;
		}

		/// <summary>
		/// Signs in as loginName (made on first sign-in); null or empty fails.
		/// </summary>
		private void OnAuthCheck(uint taskId, string loginName)
		{
			byte result;
			if (string.IsNullOrEmpty(loginName))
			{
				m_account = null;
				result = (byte)PKT_FR2C_AUTH_CHECK_NEW.Result.AUTH_FAIL;
			}
			else
			{
				m_account = m_server.State.GetOrCreateAccount(loginName);
				result = (byte)PKT_FR2C_AUTH_CHECK_NEW.Result.SUCCESS;
			}
			int clauseCheck = (m_account != null && m_account.m_clauseAccepted) ? 1 : 0;
			bool inspect = false;
			SendReply(taskId, (ushort)FR_C_Protocol.FR2C_AUTH_CHECK_NEW, new PKT_FR2C_AUTH_CHECK_NEW(ref result, ref clauseCheck, ref inspect).Serialize);
		}

		/// <summary>
		/// Issues the host login ticket (otp key, room) and tells the client where the host is.
		/// </summary>
		private void OnEnterWorld(PKT_C2FR_ENTER_W2_WORLD pkt)
		{
			PKT_FR2C_ENTER_W2_WORLD.Result result = PKT_FR2C_ENTER_W2_WORLD.Result.SUCCESS;
			if (m_account == null || !m_account.m_clauseAccepted)
			{
				result = PKT_FR2C_ENTER_W2_WORLD.Result.AUTH_FAIL;
			}
			else if (pkt.m_serverGroup != ServerGroup)
			{
				result = PKT_FR2C_ENTER_W2_WORLD.Result.UNKNOWN_ERROR;
			}

			if (result == PKT_FR2C_ENTER_W2_WORLD.Result.SUCCESS)
			{
				int ticket = m_server.State.NewTicket();
				m_account.m_otpKey = (int)(((ulong)ticket * 2654435761UL + m_account.m_accountId * 40503UL) & 0x7fffffff) | 1;
				m_account.m_hostRoomId = ServerGroup;

				string ip = "127.0.0.1";
				uint port = (uint)m_server.HostPort;
				ulong accountId = m_account.m_accountId;
				int otpKey = m_account.m_otpKey;
				uint room = m_account.m_hostRoomId;
				SendPush((ushort)FR_C_Protocol.FR2C_W2_SERVER_INFO, new PKT_FR2C_W2_SERVER_INFO(ref ip, ref port, ref accountId, ref otpKey, ref room).Serialize);
			}
			byte value = (byte)result;
			SendReply(pkt.m_taskId, (ushort)FR_C_Protocol.FR2C_ENTER_W2_WORLD, new PKT_FR2C_ENTER_W2_WORLD(ref value).Serialize);
		}
	}
}
