/*
 * Fills one guild member row from a W2GuildUserInfo and decides which management buttons the local
 * player sees. Init does all the setup: it looks up the labels and buttons by child name, wires
 * the click handlers, writes the texts and sets button visibility. The handlers then send network
 * requests with the hero ID stored by Init, so Init must run before any click.
 */
using UnityEngine;

public class KCellGuildMember : MonoBehaviour
{
    private UILabel m_labName = null;
    private UILabel m_labLevel = null;
    private UILabel m_labGuildPoint = null;
    private UILabel m_labJoinTime = null;

    private GameObject m_goAcceptButton = null;
    private GameObject m_goRejectionButton = null;
    private GameObject m_goKickButton = null;

    /// <summary>
    /// Kept after Init so that the click handlers can read m_heroId.
    /// </summary>
    private TypeDefine.W2GuildUserInfo m_info = null;

    public void Init(TypeDefine.W2GuildUserInfo info)
	{
        m_info = info;
        m_labName = KUtil.FindComponentByName<UILabel>(gameObject, "lab_nick");
        m_labLevel = KUtil.FindComponentByName<UILabel>(gameObject, "lab_level");
        m_labGuildPoint = KUtil.FindComponentByName<UILabel>(gameObject, "lab_point");
        m_labJoinTime = KUtil.FindComponentByName<UILabel>(gameObject, "lab_jointime");
        m_goAcceptButton = KUtil.FindGameObjectByName(gameObject, "btn_accept", true);
        m_goRejectionButton = KUtil.FindGameObjectByName(gameObject, "btn_rejection", true);
        m_goKickButton = KUtil.FindGameObjectByName(gameObject, "btn_kick", true);

        // Handlers are wired for all three buttons. Visibility below decides which of them can
        // actually be clicked.
        UIEventListener.Get(m_goAcceptButton).onClick = OnClickAccept;
        UIEventListener.Get(m_goRejectionButton).onClick = OnClickRejection;
        UIEventListener.Get(m_goKickButton).onClick = OnClickKick;

        m_labName.text = m_info.m_userName;
        // For example, level 12 shows "Lv.12" and 300 action points show "300 P".
        m_labLevel.text = KString.Format("Lv.{0}", m_info.m_heroLevel);
        m_labGuildPoint.text = KString.Format("{0} P", m_info.m_actionPoint);
        m_labJoinTime.text = m_info.m_lastConnectdTime;

        // Only the guild master sees any button. A m_belongToGuild of 0 gets accept and rejection
        // buttons. A member's row gets a kick button, except the row whose hero ID equals
        // m_guildOwnerHeroId.
        if (KMonoSingletonGeneratable<KMy>.Instance.IsGuildMaster())
        {
            if (m_info.m_belongToGuild == 0)
            {
                m_goAcceptButton.SetActive(true);
                m_goRejectionButton.SetActive(true);
                m_goKickButton.SetActive(false);
            }
            else
            {
                m_goAcceptButton.SetActive(false);
                m_goRejectionButton.SetActive(false);
                if (KMonoSingletonGeneratable<KMy>.Instance.MyGuildInfo.m_guildOwnerHeroId == m_info.m_heroId)
                {
                    m_goKickButton.SetActive(false);
                }
                else
                {
                    m_goKickButton.SetActive(true);
                }
            }
        }
        else
        {
            m_goAcceptButton.SetActive(false);
            m_goRejectionButton.SetActive(false);
            m_goKickButton.SetActive(false);
        }
        
	}

    void OnClickAccept(GameObject go)
    {
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GUILD_JOIN_ACCEPT(m_info.m_heroId);
    }

    void OnClickRejection(GameObject go)
    {
        // Rejecting an applicant sends the guild user kick request with the applicant's hero ID
        // right away, without a confirmation box.
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GUILD_USER_KICK(m_info.m_heroId);
    }

    void OnClickKick(GameObject go)
    {
        // Kicking asks for confirmation first. The request is sent only from the OK callback, and
        // the cancel callback is null.
        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(229),
            (GameObject sender) =>
            {
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GUILD_USER_KICK(m_info.m_heroId);
            }, null);
    }
}
