/*
 * Guild-creation dialog. Submitted input text is passed through KUtil.GetValidationString and
 * written back. The OK button reads the name from the lab_guildName label, not from the input, and
 * rejects three cases: empty text, the UI text with id 3060, and names flagged by IsSlangID.
 * Otherwise it sends the create request and closes the window.
 */
using UnityEngine;

public class KGuildCreateWindow : KWindow
{
    private UIInput m_input;
    private UILabel m_labGuildName;

    public KGuildCreateWindow()
    { 

    }

    public override bool Init()
    {
        base.Init();

        m_input = KUtil.FindComponentByName<UIInput>( gameObject, "input" );
        EventDelegate.Add( m_input.onSubmit, new EventDelegate.Callback( this.OnInputSubmit ) );

        m_labGuildName = KUtil.FindComponentByName<UILabel>( gameObject, "lab_guildName" );

        var btnLeave = KUtil.FindGameObjectByName(gameObject, "btn_ok", true ); 
        UIEventListener.Get(btnLeave).onClick = OnClickOK;

        return true;
    }

    private void OnInputSubmit()
    {
        string txt = m_input.value;

        if (string.IsNullOrEmpty(txt)) 
        {
            return;
        }

        // The validated string replaces what was typed; empty input returns early and is left
        // untouched.
        string str = KUtil.GetValidationString( txt );
        m_input.value = str;
    }

    private void OnInputChange()
    {
        string txt = m_input.value;

        if( string.IsNullOrEmpty( txt ) ) 
        {
            return;
        }
        
        string str = KUtil.GetValidationString( txt );
        m_input.value = str;
    }
    
    public void OnClickOK( GameObject go )
    {   
        if( string.IsNullOrEmpty( m_labGuildName.text ) )
        {
            return;
        }

        if( m_labGuildName.text == KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3060) )
        {
            return;
        }

        // A flagged name shows an OK message box and returns, so the window stays open for another
        // try.
        if( KMonoSingletonGeneratable<KDataManager>.Instance.IsSlangID( m_labGuildName.text ) )
        {        
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(1), null, null, false);
            return;
        }

        // The request is sent before the window is popped, and nothing here waits for the server's
        // answer.
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GUILD_CREATE( m_labGuildName.text );

        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow( this );
    }
}
