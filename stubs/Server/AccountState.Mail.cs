// Stand-in game server: an account's mailbox (HS2C_GET_MY_MAIL_LIST), a plain list that any feature may add mail to.
using System.Collections.Generic;
using TypeDefine;

namespace Server
{
	public partial class AccountState
	{
		/// <summary>
		/// The mails not yet received, each with its items (m_item: m_itemIndex and m_itemCount;
		/// the items are made when the mail is received). Add with AddMail, which gives the id.
		/// </summary>
		public List<W2MailInfo>						m_mails = new List<W2MailInfo>();

		/// <summary>
		/// Puts mail in the mailbox with a new id and the server's time, and returns it (a missing
		/// title or sender is sent as NoText).
		/// </summary>
		public W2MailInfo AddMail(W2MailInfo mail)
		{
			mail.m_mailId = m_server.NewMailId();
			mail.m_createdTime = ServerState.FormatTime(m_server.Now);
			if (string.IsNullOrEmpty(mail.m_mailTitle))
			{
				mail.m_mailTitle = ServerState.NoText;
			}
			if (string.IsNullOrEmpty(mail.m_sender))
			{
				mail.m_sender = ServerState.NoText;
			}
			m_mails.Add(mail);
			return mail;
		}

		public W2MailInfo FindMail(ulong mailId)
		{
			return m_mails.Find(delegate (W2MailInfo mail) { return mail.m_mailId == mailId; });
		}
	}

	public partial class ServerState
	{
		private ulong									m_lastMailId = 5000000;

		public ulong NewMailId()
		{
			return ++m_lastMailId;
		}
	}
}
