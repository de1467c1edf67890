/*
 * Keeps the player's mail list. KMail bundles the server mail info with its items and mercenaries.
 * KMailManager adds mail without duplicate IDs, removes and looks up mail by ID, sorts it by
 * creation time and counts it together with notice mail.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KMail
{
	public TypeDefine.W2MailInfo m_mailInfo;
	/// <summary>
	/// These lists are not created here; the code building a KMail must assign them before calling
	/// AddItem or AddMercenary.
	/// </summary>
	public List<TypeDefine.W2SimpleItem> m_items;
	public List<TypeDefine.W2MailMercenary> m_mercenarys;

	public void AddItem (TypeDefine.W2SimpleItem item)
	{
		m_items.Add (item);
	}

	public void AddMercenary (TypeDefine.W2MailMercenary mercenary)
	{
		for (int i = 0; i < m_mercenarys.Count; i++) {
			if (m_mercenarys [i].m_mailItemId == mercenary.m_mailItemId) {
				return;
			}
		}

		m_mercenarys.Add (mercenary);
	}
}

public class KMailManager : KMonoSingletonGeneratable<KMailManager>
{
	List<KMail> m_mails = new List<KMail> ();

	int m_noticeMailCount = 0; // 공지 메일이 있을경우 셋팅하도록 한다.

	public List<KMail> Mails {
		get { return m_mails; }
	}

	public int NoticeMailCount {
		get { return m_noticeMailCount; }
		set { m_noticeMailCount = value; }
	}

	public bool Init ()
	{

		return true;
	}

	public void Clear ()
	{
		m_mails.Clear ();
	}

	public int GetMailCount ()
	{
		// Notice mail is counted only when its count is positive; a negative value is ignored.
		if (0 < m_noticeMailCount)
			return m_noticeMailCount + m_mails.Count;
		return m_mails.Count;
	}

	public void AddMail (KMail mail)
	{
		// 중복방지
		if (GetMail (mail.m_mailInfo.m_mailId) != null)
			return;
		
		m_mails.Add (mail);
	}

	public void RemoveMail (ulong mailID)
	{
		KMail a_hMail = GetMail (mailID);
		// An unknown ID gives null from GetMail, and removing null from the list does nothing
		// unless the list holds a null.
		m_mails.Remove (a_hMail);
	}

	public KMail GetMail (ulong mailID)
	{
		for (int i = 0; i < m_mails.Count; i++) {
			var mail = m_mails [i];
			if (mail.m_mailInfo.m_mailId == mailID)
				return mail;
		}

		return null;
	}

	public void Sort ()
	{
		// Mail is sorted newest first because b is compared to a. Both time strings are parsed on
		// every comparison, and DateTime.Parse throws on a string it cannot read.
		m_mails.Sort (delegate(KMail a, KMail b) {
			DateTime adt = DateTime.Parse (a.m_mailInfo.m_createdTime);
			DateTime bdt = DateTime.Parse (b.m_mailInfo.m_createdTime);
			return bdt.CompareTo (adt);
		});
	}

	//Mail에 게임 스피드 패키지가 있는지 확인하기 위해서 사용하는 메소드.
	public bool IsHaveGameSpeedPackage ()
	{
		for (int i = 0; i < m_mails.Count; i++) {
			KMail t_hMail = m_mails [i];
			for (int j = 0; j < t_hMail.m_items.Count; j++) {
				TypeDefine.W2SimpleItem t_hSimpleItem = t_hMail.m_items [j];
				if (t_hSimpleItem.m_itemIndex == 23) {
					return true;
				}
			}
		}

		return false;
	}
}
