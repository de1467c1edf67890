// Stand-in game server: host handler for using a special item: the game speed package waiting in the mailbox becomes the 3x game speed assist buff.
using System;
using System.Collections.Generic;
using System.Globalization;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// The package shop's game speed package (the client's KPackageItem asks before a second
		/// one), mailed as the special item eSPECIAL_ITEM_INDEX.GAMESPEED_3X.
		/// </summary>
		public const int GameSpeedPackageIndex = 11;

		/// <summary>
		/// How long a used game speed package keeps the 3x speed buff on.
		/// </summary>
		private static readonly TimeSpan ms_gameSpeedBuffTime = TimeSpan.FromDays(30);

		/// <summary>
		/// Uses the special item of that index from the mailbox: DUPULICATE_USE while its buff
		/// is on, NOT_HAVE_MONEY when no mail holds it. Otherwise one leaves its mail (an emptied
		/// mail leaves the mailbox), the account gets the buff of the same index (pushed as
		/// GET_USER_BUFF_LIST) and the reply carries its id.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_USE_SPECIAL_ITEM)]
		private void OnUseSpecialItem(ref PacketReader reader)
		{
			PKT_C2HS_USE_SPECIAL_ITEM pkt = new PKT_C2HS_USE_SPECIAL_ITEM(ref reader);
			uint index = (uint)pkt.m_buffIndex;
			DateTime now = m_server.State.Now;
			W2MailInfo mail = m_account.m_mails.Find(delegate (W2MailInfo m) { return m.m_item.Exists(delegate (W2SimpleItem i) { return i.m_itemIndex == index; }); });
			byte result = (byte)PKT_HS2C_USE_SPECIAL_ITEM.Result.SUCCESS;
			ulong buffId = 0;
			if (m_account.m_buffs.Exists(delegate (W2BuffInfo b) { return b.m_buffIndex == index && DateTime.Parse(b.m_endTime, CultureInfo.InvariantCulture) > now; }))
			{
				result = (byte)PKT_HS2C_USE_SPECIAL_ITEM.Result.DUPULICATE_USE;
			}
			else if (index != eSPECIAL_ITEM_INDEX.GAMESPEED_3X || mail == null)
			{
				result = (byte)PKT_HS2C_USE_SPECIAL_ITEM.Result.NOT_HAVE_MONEY;
			}
			else
			{
				W2SimpleItem item = mail.m_item.Find(delegate (W2SimpleItem i) { return i.m_itemIndex == index; });
				if (--item.m_itemCount <= 0)
				{
					mail.m_item.Remove(item);
				}
				if (mail.m_item.Count == 0)
				{
					m_account.m_mails.Remove(mail);
				}
				W2BuffInfo buff = new W2BuffInfo();
				buff.m_buffId = m_server.State.NewBuffId();
				buff.m_buffIndex = index;
				buff.m_beginTime = ServerState.FormatTime(now);
				buff.m_endTime = ServerState.FormatTime(now + ms_gameSpeedBuffTime);
				m_account.m_buffs.Add(buff);
				List<W2BuffInfo> buffs = new List<W2BuffInfo> { buff };
				Push(HS_C_Protocol.HS2C_GET_USER_BUFF_LIST, new PKT_HS2C_GET_USER_BUFF_LIST(ref buffs).Serialize);
				buffId = buff.m_buffId;
			}
			m_server.Trace("host: USE_SPECIAL_ITEM " + (PKT_HS2C_USE_SPECIAL_ITEM.Result)result + " " + index);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_USE_SPECIAL_ITEM, new PKT_HS2C_USE_SPECIAL_ITEM(ref result, ref buffId).Serialize);
		}
	}

	public partial class ServerState
	{
		private ulong									m_lastBuffId = 9000000;

		public ulong NewBuffId()
		{
			return ++m_lastBuffId;
		}
	}
}
