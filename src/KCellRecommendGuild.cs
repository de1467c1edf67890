/*
 * Shows one recommended guild and sends a join request for it. Init looks up the labels and the
 * "btn" button, writes the guild's data into the labels and keeps the info, whose guild ID the
 * click handler sends.
 */
using UnityEngine;

public class KCellRecommendGuild : MonoBehaviour
{
    private UILabel m_labName = null;
    private UILabel m_labMemberCount = null;
    private UILabel m_labGuildPoint = null;
    private UILabel m_labIntro = null;
    private TypeDefine.W2GuildInfo m_info = null;

    public void Init(TypeDefine.W2GuildInfo info)
    {
        m_info = info;
        m_labName = KUtil.FindComponentByName<UILabel>(gameObject, "lab_name");
        m_labMemberCount = KUtil.FindComponentByName<UILabel>(gameObject, "lab_num");
        m_labGuildPoint = KUtil.FindComponentByName<UILabel>(gameObject, "lab_point");
        m_labIntro = KUtil.FindComponentByName<UILabel>(gameObject, "lab_info");

        GameObject go = KUtil.FindGameObjectByName(gameObject, "btn", true);
        UIEventListener.Get(go).onClick = OnClickGuildJoinRequest;

        m_labName.text = m_info.m_guildName;
        // With 12 users and a limit of 30, this shows "12/30".
        m_labMemberCount.text = KString.Format("{0}/{1}", m_info.m_userCount, DEFINE.GUILD_MEMBER_MAX_COUNT);
        m_labGuildPoint.text = KString.Format("{0} P", m_info.m_totalActionPoint);
        m_labIntro.text = m_info.m_description;
    }

    void OnClickGuildJoinRequest(GameObject go)
    {
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GUILD_JOIN_REQUEST(m_info.m_guildId);
    }
}
