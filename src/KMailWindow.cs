/*
 * Shows the player's mails in a grid, with a receive-all button. UpdateMailList sorts the mail
 * manager's list and then walks it. A mail whose items are not loaded gets a receive request
 * instead of a cell; only mails with items get a KMailItem cell. The receive-all handler collects
 * the ids of those loaded mails and sends them in one batched request.
 */
using System.Collections.Generic;
using UnityEngine;

public class KMailWindow : KWindow
{
	UIGrid m_grid;
	UILabel m_ReceiveAll;
	public KMailWindow()
	{
	}
	
	public override bool Init()
	{
		base.Init();
		m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
		GameObject go = KUtil.FindGameObjectByName(gameObject, "btn_all");
		UIEventListener.Get(go).onClick = this.OnClickRecieveMailAll;
        m_ReceiveAll = KUtil.FindComponentByName<UILabel>(go, "lab");
        m_ReceiveAll.maxLineCount = 1;
        m_ReceiveAll.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7004);

		UpdateMailList();
		return true;
	}
	
	public void UpdateMailList()
	{
		NGUITools.DestroyChildren(m_grid.transform);

		KMonoSingletonGeneratable<KMailManager>.Instance.Sort();
		List<KMail> lists = KMonoSingletonGeneratable<KMailManager>.Instance.Mails;
		for( int i = 0; i < lists.Count; i++ )
		{
			KMail mail = lists[i];
			// Mails with null items produce no cell on this pass, and a request is sent for each
			// of them on every refresh.
			if( mail.m_items == null )
			{
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RECEIVE_MAIL(mail.m_mailInfo.m_mailId);
				continue;
			}
			
			GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_mail");
			KUtil.AttachNodeIdentity(m_grid.gameObject, go);
			KMailItem mailItem = go.AddComponent<KMailItem>();
			mailItem.Init(mail);			
		}
		m_grid.Reposition();
	}
	private void OnClickRecieveMailAll(GameObject go)
	{
		List<ulong> mailIds = new List<ulong>();
		for (int i=0; i<KMonoSingletonGeneratable<KMailManager>.Instance.Mails.Count; i++)
		{
			KMail mail = KMonoSingletonGeneratable<KMailManager>.Instance.Mails[i];
			if( mail.m_items == null )
			{
				continue;
			}
			mailIds.Add(mail.m_mailInfo.m_mailId);
		}

		// With no loaded mails, no request is sent.
		if(mailIds.Count > 0)
		    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RECEIVE_MAIL(mailIds);
	}
}
