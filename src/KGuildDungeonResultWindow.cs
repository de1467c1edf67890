/*
 * Result panel shown after a guild dungeon run. SetResultInfo fills the reward icon, the cleared
 * level and the piece count, and the leave button pops the window. Releasing the window switches
 * the scene to the lobby.
 */
using UnityEngine;

public class KGuildDungeonResultWindow : KWindow
{    
    private UITexture   m_texHolyItemIcon;
    private UILabel     m_labClearDungeonLevel;
    private UILabel     m_labPieceRewardCount;

    public KGuildDungeonResultWindow()
    {
    }

    public override bool Init()
    {
        base.Init();

        m_texHolyItemIcon      = KUtil.FindComponentByName<UITexture>(gameObject, "tex_icon");
        m_labClearDungeonLevel = KUtil.FindComponentByName<UILabel>(gameObject, "lab_dungeonInfo");
        m_labPieceRewardCount  = KUtil.FindComponentByName<UILabel>(gameObject, "lab_piece_count");

        var btnLeave = KUtil.FindGameObjectByName(gameObject, "btn_leave", true ); 
        UIEventListener.Get(btnLeave).onClick = OnClickExit;

        return true;
    }

    public void SetResultInfo( int pieceType, int dungeonLevel, int rewardCount )
    {
        // The piece type picks the icon; for example, type 2 loads texture/icon/guild_holy_2 from
        // Resources.
        string szHolyType = KString.Format( "guild_holy_{0}", pieceType );

        m_texHolyItemIcon.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", szHolyType)) as Texture;
        // The level number is appended directly after the UI text with id 7032; no separator is
        // added here.
        m_labClearDungeonLevel.text   = KString.Format("{0}{1}",KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7032), dungeonLevel );
        m_labPieceRewardCount.text    = KString.Format("x {0}", rewardCount );
    }

    public override void Release()
    {
        // The lobby switch lives in Release rather than in OnClickExit, so it follows whatever
        // releases this window.
        KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene( eSCENE_TYPE.LOBBY );
    }

    private void OnClickExit( GameObject go )
    {
        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow( this );
    }
}
