// Stand-in game server: host handlers for the version check and key exchange, login and re-login, keep-alive, the language and the first hero (nickname).
using System;
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// C2HS_USER_LOGIN result: signed in, hero made.
		/// </summary>
		public const byte LoginSuccess = 0;

		/// <summary>
		/// C2HS_USER_LOGIN result: the ticket is not the one the front server issued.
		/// </summary>
		public const byte LoginUnknownError = 1;

		/// <summary>
		/// C2HS_USER_LOGIN result: signed in, no hero yet (the client asks for language and
		/// nickname first).
		/// </summary>
		public const byte LoginNewAccount = 4;

		/// <summary>
		/// C2HS_INIT_NEW_VI result for a nickname that is taken or not allowed.
		/// </summary>
		public const byte InitNewViBadName = 3;

		[HostHandler(HS_C_Protocol.C2HS_CHECK_VERSION, BeforeLogin = true)]
		private void OnCheckVersion(ref PacketReader reader)
		{
			PKT_C2HS_CHECK_VERSION pkt = new PKT_C2HS_CHECK_VERSION(ref reader);
			if (pkt.m_packetVersion != FrontSession.PacketVersion)
			{
				byte bad = (byte)PKT_HS2C_CHECK_VERSION.Result.INVALID_PROTOCOL_VERSION;
				Push(HS_C_Protocol.HS2C_CHECK_VERSION, new PKT_HS2C_CHECK_VERSION(ref bad).Serialize);
				// KICKCODE 4: a newer version is required.
				byte kick = 4;
				Push(HS_C_Protocol.HS2C_SESSION_KICKED, new PKT_HS2C_SESSION_KICKED(ref kick).Serialize);
				return;
			}
			byte result = (byte)PKT_HS2C_CHECK_VERSION.Result.SUCCESS;
			Push(HS_C_Protocol.HS2C_CHECK_VERSION, new PKT_HS2C_CHECK_VERSION(ref result).Serialize);
			SendCipherKey((ushort)HS_C_Protocol.HS2C_CIPHER_KEY, delegate (short index, List<byte> key) { return new PKT_HS2C_CIPHER_KEY(ref index, ref key).Serialize; });
			StartKeepAlive();
		}

		/// <summary>
		/// The client's answer to HS2C_KEEP_ALIVE; nothing to send.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_KEEP_ALIVE, BeforeLogin = true)]
		private void OnKeepAlive(ref PacketReader reader)
		{
			new PKT_C2HS_KEEP_ALIVE(ref reader);
		}

		[HostHandler(HS_C_Protocol.C2HS_USER_KEEP_ALIVE, BeforeLogin = true)]
		private void OnUserKeepAlive(ref PacketReader reader)
		{
			new PKT_C2HS_USER_KEEP_ALIVE(ref reader);
			Push(HS_C_Protocol.HS2C_USER_KEEP_ALIVE, null);
		}

		/// <summary>
		/// Checks the ticket from FR2C_W2_SERVER_INFO (account, otp key, room), makes the game
		/// token, and answers 0, or 4 while the account has no hero.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_USER_LOGIN, BeforeLogin = true)]
		private void OnUserLogin(ref PacketReader reader)
		{
			PKT_C2HS_USER_LOGIN pkt = new PKT_C2HS_USER_LOGIN(ref reader);
			AccountState account = m_server.State.FindAccount(pkt.m_accountId);
			byte result;
			string token = "-";
			uint room = pkt.m_hostRoomID;
			if (account == null || account.m_otpKey == 0 || account.m_otpKey != pkt.m_otpkey || account.m_hostRoomId != pkt.m_hostRoomID)
			{
				result = LoginUnknownError;
			}
			else
			{
				// The ticket is good for one login.
				account.m_otpKey = 0;
				account.m_gameToken = "GT" + account.m_accountId + "-" + m_server.State.NewTicket();
				token = account.m_gameToken;
				room = account.m_hostRoomId;
				SignIn(account);
				result = account.m_hero == null ? LoginNewAccount : LoginSuccess;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_USER_LOGIN, new PKT_HS2C_USER_LOGIN(ref result, ref token, ref room).Serialize);
		}

		/// <summary>
		/// A reconnect: the game token from the last login signs the connection in again
		/// (HS2C_USER_RE_LOGIN, head 0); a wrong one is kicked (KICKCODE 0).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_USER_RE_LOGIN, BeforeLogin = true)]
		private void OnUserReLogin(ref PacketReader reader)
		{
			PKT_C2HS_USER_RE_LOGIN pkt = new PKT_C2HS_USER_RE_LOGIN(ref reader);
			AccountState account = m_server.State.FindAccount(pkt.m_accountId);
			if (account == null || account.m_gameToken == null || account.m_gameToken != pkt.m_gameToken || account.m_hostRoomId != pkt.m_hostRoomID)
			{
				Kick(0);
				return;
			}
			SignIn(account);
			string token = account.m_gameToken;
			Push(HS_C_Protocol.HS2C_USER_RE_LOGIN, new PKT_HS2C_USER_RE_LOGIN(ref token).Serialize);
		}

		/// <summary>
		/// Stores a known language (a LANG_KIND row) and answers the language now stored.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_UPDATE_LANGUAGE_CODE)]
		private void OnUpdateLanguageCode(ref PacketReader reader)
		{
			PKT_C2HS_UPDATE_LANGUAGE_CODE pkt = new PKT_C2HS_UPDATE_LANGUAGE_CODE(ref reader);
			if (ServerTables.Get("LANG_KIND").FindRow(pkt.m_languageCode) != null)
			{
				m_account.m_info.m_languageCode = pkt.m_languageCode;
			}
			int code = m_account.m_info.m_languageCode;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_UPDATE_LANGUAGE_CODE, new PKT_HS2C_UPDATE_LANGUAGE_CODE(ref code).Serialize);
		}

		/// <summary>
		/// Makes the first hero with the nickname: 0, 3 for a taken or invalid name, 1 for an
		/// unknown hero or an account that has its hero already.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_INIT_NEW_VI)]
		private void OnInitNewVi(ref PacketReader reader)
		{
			PKT_C2HS_INIT_NEW_VI pkt = new PKT_C2HS_INIT_NEW_VI(ref reader);
			string nickName = pkt.m_nickName != null ? pkt.m_nickName.Trim() : null;
			byte result;
			if (m_account.m_hero != null)
			{
				result = 1;
			}
			else if (!AccountState.IsValidNickName(nickName) || m_server.State.FindAccountByNickName(nickName) != null)
			{
				result = InitNewViBadName;
			}
			else if (!m_account.CreateHero(pkt.m_heroIndex, nickName))
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_INIT_NEW_VI, new PKT_HS2C_INIT_NEW_VI(ref result).Serialize);
		}
	}
}
