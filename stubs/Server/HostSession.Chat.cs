// Stand-in game server: host handlers for chat: the channel given at sign-in, changing channel, and passing chat lines to the players of the same channel or guild.
using System;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// The social part of GET_MY_INFO: the chat channel, the guild values, the open dragon
		/// worlds.
		/// </summary>
		private void PushSocialInfo()
		{
			PushEnterCommunity();
			PushGuildInfo();
			PushInstanceWorlds();
		}

		/// <summary>
		/// Puts the account in the first channel with room, unless it has one, and tells the
		/// client (head-0 ENTER_COMMUNITY).
		/// </summary>
		private void PushEnterCommunity()
		{
			ServerState state = m_server.State;
			if (m_account.m_channel == 0)
			{
				ulong channel = 1;
				while (state.ChannelCount(channel) >= ServerState.ChannelCapacity)
				{
					++channel;
				}
				m_account.m_channel = channel;
			}
			m_account.m_lastConnectedTime = ServerState.FormatTime(state.Now);
			byte type = (byte)eCHATTING_TYPE.CHANNEL;
			ulong number = m_account.m_channel;
			Push(HS_C_Protocol.HS2C_ENTER_COMMUNITY, new PKT_HS2C_ENTER_COMMUNITY(ref type, ref number).Serialize);
		}

		/// <summary>
		/// Moves the account to the channel asked for: FULL_COMMUNITY when it has no room,
		/// UNKNOWN_ERROR for channel 0, past the last channel or a type other than CHANNEL.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_SELECT_COMMUNITY)]
		private void OnSelectCommunity(ref PacketReader reader)
		{
			PKT_C2HS_SELECT_COMMUNITY pkt = new PKT_C2HS_SELECT_COMMUNITY(ref reader);
			ServerState state = m_server.State;
			byte result = (byte)PKT_HS2C_SELECT_COMMUNITY.Result.SUCCESS;
			if (pkt.m_communityType != (byte)eCHATTING_TYPE.CHANNEL || pkt.m_communityNumber == 0 || pkt.m_communityNumber > ServerState.ChannelLast)
			{
				result = (byte)PKT_HS2C_SELECT_COMMUNITY.Result.UNKNOWN_ERROR;
			}
			else if (pkt.m_communityNumber != m_account.m_channel && state.ChannelCount(pkt.m_communityNumber) >= ServerState.ChannelCapacity)
			{
				result = (byte)PKT_HS2C_SELECT_COMMUNITY.Result.FULL_COMMUNITY;
			}
			else
			{
				m_account.m_channel = pkt.m_communityNumber;
			}
			byte type = pkt.m_communityType;
			ulong number = pkt.m_communityNumber;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_SELECT_COMMUNITY, new PKT_HS2C_SELECT_COMMUNITY(ref result, ref type, ref number).Serialize);
		}

		/// <summary>
		/// A chat line (no task), passed on by ServerState.Chat.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_CHAT_MSG)]
		private void OnChatMsg(ref PacketReader reader)
		{
			PKT_C2HS_CHAT_MSG pkt = new PKT_C2HS_CHAT_MSG(ref reader);
			m_server.State.Chat(m_account, pkt.m_communityType, pkt.m_chatMsg);
		}
	}

	public partial class AccountState
	{
		/// <summary>
		/// The chat channel (community number) the account is in; 0 until sign-in gives one.
		/// </summary>
		public ulong								m_channel;
	}

	public partial class ServerState
	{
		/// <summary>
		/// Signed-in players one chat channel holds, and the highest channel number (the client's input
		/// takes four digits).
		/// </summary>
		public const int								ChannelCapacity = 100;
		public const ulong								ChannelLast = 9999;

		public int ChannelCount(ulong channel)
		{
			int count = 0;
			foreach (AccountState account in Accounts)
			{
				if (account.m_session != null && account.m_channel == channel)
				{
					++count;
				}
			}
			return count;
		}

		/// <summary>
		/// A chat line from sender: to every signed-in player of the sender's channel (type
		/// CHANNEL) or guild (type GUILD), the sender included, under the sender's own nickname.
		/// Guild lines from a player without a guild, other types and empty lines go nowhere
		/// (false).
		/// </summary>
		public bool Chat(AccountState sender, byte type, string text)
		{
			bool guild = type == (byte)eCHATTING_TYPE.GUILD;
			if (string.IsNullOrEmpty(text) || (guild ? sender.m_guild == null : type != (byte)eCHATTING_TYPE.CHANNEL))
			{
				return false;
			}

			ChatMsgInfo info = new ChatMsgInfo();
			info.m_chatType = type;
			info.m_senderName = sender.m_info.m_name;
			info.m_chatMsg = text;
			info.m_timeStamp = ChatTimeStamp(Now);
			info.m_channelKey = guild ? sender.m_guild.m_info.m_guildId : sender.m_channel;
			foreach (AccountState other in Accounts)
			{
				if (other.m_session == null || (guild ? other.m_guild != sender.m_guild : other.m_channel != sender.m_channel))
				{
					continue;
				}
				other.m_session.Push(HS_C_Protocol.HS2C_CHAT_MSG, new PKT_HS2C_CHAT_MSG(ref info).Serialize);
			}
			return true;
		}

		/// <summary>
		/// A chat time stamp as the client reads it: seconds since 1970-01-01 09:00 local time.
		/// </summary>
		public static int ChatTimeStamp(DateTime time)
		{
			return (int)(time - new DateTime(1970, 1, 1, 9, 0, 0)).TotalSeconds;
		}
	}
}
