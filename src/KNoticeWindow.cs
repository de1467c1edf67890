/*
 * Shows the chat manager's current notice message. Init hides the container. UpdateNotice hides it
 * again when the message is null or empty, and otherwise shows it with the message text.
 */
using UnityEngine;

public class KNoticeWindow : KWindow
{
	GameObject		m_goNoti;
	UILabel		m_notice;
	
	public KNoticeWindow()
	{
	}

	public override bool Init()
	{
		base.Init();


		m_goNoti = KUtil.FindGameObjectByName(gameObject, "pos");
		m_notice = KUtil.FindComponentByName<UILabel>(gameObject, "notice");
		// Stays hidden until an update finds a non-empty message.
		m_goNoti.SetActive(false);

		return true;
	}
	#region Update
	public override void UpdateWindow()
	{
		UpdateNotice();
	}
	#endregion

	public void UpdateNotice()
	{
		string message = KMonoSingletonGeneratable<KChattingManager>.Instance.GetNoticeMessage();
		if(string.IsNullOrEmpty(message))
			{
                m_goNoti.SetActive(false);
                return;
            
            }
        m_goNoti.SetActive(true);
		m_notice.text = message;	
	}
}
