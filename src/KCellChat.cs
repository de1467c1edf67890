/*
 * Renders one chat line inside a list cell. Init looks up the background button, the ban button,
 * the message label and the badge under the cell and hides them. SetMsg fills those parts from a
 * KChatMessage and stores the message's item and sender nick in fields. The two click handlers
 * read those fields, so a click always acts on the message most recently passed to SetMsg. Init
 * must run before SetVisible or SetMsg, because both dereference the components it finds.
 */
using System;
using UnityEngine;

public class KCellChat : MonoBehaviour
{
    /// <summary>
    /// Item attached to the current message. It is null when the message carries none, and then
    /// OnClickShowItem does nothing.
    /// </summary>
    private TypeDefine.W2Item m_w2Item = null;
    public UIButton m_btn = null;
    private UILabel m_labMsg = null;

    /// <summary>
    /// Every use of this button is null-checked, so a cell prefab without a "btn_ban" child still
    /// works.
    /// </summary>
    private UIButton m_btnBan = null;

    private GameObject m_goBadge = null;
    /// <summary>
    /// Sender nick of the last message, which OnClickBan later passes to the ban calls.
    /// </summary>
    private string m_nick;

    public void Init()
	{
        m_btn = KUtil.FindComponentByName<UIButton>(gameObject, "bg");
        m_btnBan = KUtil.FindComponentByName<UIButton>(gameObject, "btn_ban");
        m_labMsg = KUtil.FindComponentByName<UILabel>(gameObject, "msg");

        // Everything starts hidden, and SetMsg re-enables only the parts a given message needs.
        // The badge is looked up after this and is not hidden here.
        m_btn.gameObject.SetActive(false);

        if (m_btnBan != null)
        {
            m_btnBan.gameObject.SetActive(false);
        }

        m_labMsg.gameObject.SetActive(false);

        m_goBadge = KUtil.FindGameObjectByName(gameObject, "badge", true);
	}

	public void SetVisible(bool visible)
	{
        m_btn.gameObject.SetActive(visible);
        if (m_btnBan != null)
        {
            m_btnBan.gameObject.SetActive(visible);
        }

        m_labMsg.gameObject.SetActive(visible);
        // Unlike the ban button, the badge has no null check, so the "badge" child must exist.
        m_goBadge.SetActive(visible);
	}

	public void SetMsg(KChatMessage msg)
	{
		System.DateTime dt = KUtil.ToDateTime(msg.m_timestamp);

        // The badge shows only for a positive m_lawMakerIdx. A value of zero or less hides it.
        if (msg.m_lawMakerIdx > 0)
        {
            m_goBadge.SetActive(true);
        }
        else
        {
            m_goBadge.SetActive(false);
        }


        if (msg.m_item != null)
        {
            m_btn.gameObject.SetActive(true);
            // Renames the button object to the message's unique ID. The click handler itself reads
            // m_w2Item, not this name.
            m_btn.gameObject.name = msg.m_uniqueID.ToString();
            // Assigning onClick instead of adding to it replaces any earlier handler, so reusing
            // the cell for many messages does not stack callbacks.
            UIEventListener.Get(m_btn.gameObject).onClick = OnClickShowItem;
        }
        else
        {
            m_btn.gameObject.SetActive(false);
        }




        // The ban button is offered only for ordinary senders. It is not offered for "System", for
        // the two GM nicks, or for the local player's own nick. string.Equals is ordinal and
        // case-sensitive, so a nick such as "system" still gets the button.
        if (msg.m_nick.Equals("System") == false && msg.m_nick.Equals("GM_Admin1") == false
            && msg.m_nick.Equals("GM_Admin2") == false && msg.m_nick.Equals(KMonoSingletonGeneratable<KMy>.Instance.GetNickName()) == false)
        {
            if (m_btnBan != null)
            {
                m_btnBan.gameObject.SetActive(true);
                UIEventListener.Get(m_btnBan.gameObject).onClick = OnClickBan;
            }
        }
        else
        {
            if (m_btnBan != null)
            {
                m_btnBan.gameObject.SetActive(false);
            }
        }

        m_labMsg.gameObject.SetActive(true);


        // bGM only changes the color tag of the message text. It is set for the two GM nicks
        // whether or not the sender is the local player.
        bool bGM = false;
        if (msg.m_nick.Equals("GM_Admin1") || msg.m_nick.Equals("GM_Admin2"))
        {
            bGM = true;
        }

        m_nick = msg.m_nick;

        string strMsg;
        // Own messages use a fixed nick color tag. Other senders' nick colors are graded by
        // m_kindCount, checked from the highest threshold down. A count at or above
        // KIND_VOTE_SECOND_COUNT but below KIND_VOTE_MAX_COUNT gets the middle tag. The time is
        // zero-padded by D2, so 9:05:03 shows as "[09:05:03]".
        if (string.Equals(KMonoSingletonGeneratable<KMy>.Instance.GetNickName(), msg.m_nick) == true)
        {
            if (bGM) {
                strMsg = KString.Format("[{0:D2}:{1:D2}:{2:D2}] [00FF00]{3}:[FF00FF]{4}", dt.Hour, dt.Minute, dt.Second, msg.m_nick, msg.m_message);
            }
            else {
                strMsg = KString.Format("[{0:D2}:{1:D2}:{2:D2}] [00FF00]{3}:[FFFFFF]{4}", dt.Hour, dt.Minute, dt.Second, msg.m_nick, msg.m_message);
            }
        }
        else
        {
            if (bGM)
            {
                strMsg = KString.Format("[{0:D2}:{1:D2}:{2:D2}] [F9B937]{3}:[FF00FF]{4}", dt.Hour, dt.Minute, dt.Second, msg.m_nick, msg.m_message);
            }
            else 
            {
                if (msg.m_kindCount >= DEFINE.KIND_VOTE_MAX_COUNT) {
                    strMsg = KString.Format("[{0:D2}:{1:D2}:{2:D2}] [FF5000]{3}:[FFFFFF]{4}", dt.Hour, dt.Minute, dt.Second, msg.m_nick, msg.m_message);                    
                }
                else if (msg.m_kindCount >= DEFINE.KIND_VOTE_SECOND_COUNT) {
                    strMsg = KString.Format("[{0:D2}:{1:D2}:{2:D2}] [FF9966]{3}:[FFFFFF]{4}", dt.Hour, dt.Minute, dt.Second, msg.m_nick, msg.m_message);
                }
                else {
                    strMsg = KString.Format("[{0:D2}:{1:D2}:{2:D2}] [4BACCC]{3}:[FFFFFF]{4}", dt.Hour, dt.Minute, dt.Second, msg.m_nick, msg.m_message);
                }
            }
        }

        m_labMsg.text = strMsg;
        // Stored here so that a later OnClickShowItem shows this message's item.
        m_w2Item = msg.m_item;
	}

	private void OnClickShowItem(GameObject go)
	{
        if (m_w2Item == null)
        {
            return;
        }

        // If the conversion yields null, no window opens.
        KItem item = KUtil.W2ItemToKItem(m_w2Item);
        if(item != null)
        {
            if(item.GetCategory() == eITEM_CATEGORY.RUNE_ITEM)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItemBoast();
                KMonoSingletonGeneratable<KGUI>.Instance.ItemBoastWindow.VisibleItem(item);
            }
            else
            {
                KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItemBoast();
                KMonoSingletonGeneratable<KGUI>.Instance.ItemBoastWindow.VisibleItem(item);
            }
        }
	}

    void OnClickBan(GameObject go) {
        // AddBan returns a result code. With 0, the nick is also added to the chatting manager's
        // ban list and a message naming it is shown. Codes 1 and 2 show different texts, and any
        // other value shows nothing.
        int ret = KMonoSingletonGeneratable<KIOSystem>.Instance.AddBan(m_nick);
        switch(ret) 
        {
            case 0:
                {
                    KMonoSingletonGeneratable<KChattingManager>.Instance.AddBanNick(m_nick);
                    KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(KString.Format("[FF00FF]{0}", m_nick), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(129));
                }
                break;
            case 1:
                KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(string.Empty, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(130));
                break;
            case 2:
                KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(string.Empty, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(131));
                break;
        }
        
    }
}
