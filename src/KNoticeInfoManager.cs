using UnityEngine;
using System.Collections.Generic;
using PelveVio;

/// <summary>
/// Keeps the "new feature" notices the server sends for the notice info window.
/// </summary>
public class KNoticeInfoManager : KMonoSingletonGeneratable<KNoticeInfoManager>
{
	/// <summary>
	/// One notice: a title line and its text, read from the server as two strings.
	/// </summary>
	public class NewFeature
	{
		public string m_title;
		public string m_contents;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_title);
			ar.Write(m_contents);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out m_title);
			reader.Read(out m_contents);
		}
	}

	List<NewFeature> m_noticeInfoLists = new List<NewFeature>();

	public List<NewFeature> NoticeInfoLists
	{
		get { return m_noticeInfoLists; }
	}

	/// <summary>
	/// Appends the received notices; Clear runs before each new request.
	/// </summary>
	public void SetList(List<NewFeature> list)
	{
		if (null == list)
			return;

		m_noticeInfoLists.AddRange(list);
	}

	public void Clear()
	{
		m_noticeInfoLists.Clear();
	}
}
