/*
 * Edits the extract settings: three rows of eight toggles, one per item type, for rare, legend and
 * set items, plus a separate legend WING toggle. Each row is stored in KSettingManager as one int
 * in which each toggle owns one bit in its own hex digit, counting from the top digit down. Init
 * reads the stored ints into the toggles, and each row's click handler rebuilds that row's whole
 * int from the toggle states and writes it back.
 */
using UnityEngine;

public class KExtractDetailWindow : KWindow
{
    private UIToggle m_tglLegendWing;
    private UIToggle[] m_tglTypeRare = new UIToggle[8];
    private UIToggle[] m_tglTypeLegend = new UIToggle[8];
    private UIToggle[] m_tglTypeSet = new UIToggle[8];

    public override bool Init()
    {
        base.Init();
        GameObject rare = KUtil.FindGameObjectByName( gameObject, "rare", true );
        GameObject legend = KUtil.FindGameObjectByName( gameObject, "legend", true );
        GameObject set = KUtil.FindGameObjectByName( gameObject, "set", true );

        // Toggles are found by eITEM_TYPE member name and stored at the member's int value, so
        // child objects must be named after the members from WEAPON up to value 7.
        for ( eITEM_TYPE type = eITEM_TYPE.WEAPON ; 8 > (int)type ; type += 1 )
        {
            m_tglTypeRare[(int)type] = KUtil.FindComponentByName<UIToggle>( rare, type.ToString() );
            UIEventListener.Get( m_tglTypeRare[(int)type].gameObject ).onClick = OnClickRare;

            m_tglTypeLegend[(int)type] = KUtil.FindComponentByName<UIToggle>( legend, type.ToString() );
            UIEventListener.Get( m_tglTypeLegend[(int)type].gameObject ).onClick = OnClickLegend;

            m_tglTypeSet[(int)type] = KUtil.FindComponentByName<UIToggle>( set, type.ToString() );
            UIEventListener.Get( m_tglTypeSet[(int)type].gameObject ).onClick = OnClickSet;
        }
        
        // The saved masks are loaded only after every toggle is found, since
        // SetExtractSettingValue writes all eight entries.
        SetExtractSettingValue( ref m_tglTypeRare, KMonoSingletonGeneratable<KSettingManager>.Instance.ExtractRareValue );
        SetExtractSettingValue( ref m_tglTypeLegend, KMonoSingletonGeneratable<KSettingManager>.Instance.ExtractLegendValue );
        SetExtractSettingValue( ref m_tglTypeSet, KMonoSingletonGeneratable<KSettingManager>.Instance.ExtractSetValue );

        UILabel labelRare = rare.GetComponentInChildren<UILabel>();
        // Row labels are set only when the row has a UILabel child.
        if(labelRare)
            labelRare.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(56);

        UILabel labelLegend = legend.GetComponentInChildren<UILabel>();
        if(labelLegend)
            labelLegend.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(57);

        UILabel labelSet = set.GetComponentInChildren<UILabel>();
        if(labelSet)
            labelSet.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(58);

        m_tglLegendWing = KUtil.FindComponentByName<UIToggle>( legend, "WING" );
        UIEventListener.Get( m_tglLegendWing.gameObject ).onClick = OnClickLegendWing;
        m_tglLegendWing.value = KMonoSingletonGeneratable<KSettingManager>.Instance.ExtractLegendWing;

        return true;
    }

    private void SetExtractSettingValue( ref UIToggle[] tgls, int value )
    {
        // Toggle 0 reads the highest hex digit and toggle 7 the lowest; for example, 0x10000001
        // turns on toggles 0 and 7 and clears the rest.
        tgls[0].value = 0x10000000 == ( 0x10000000 & value );
        tgls[1].value = 0x01000000 == ( 0x01000000 & value );
        tgls[2].value = 0x00100000 == ( 0x00100000 & value );
        tgls[3].value = 0x00010000 == ( 0x00010000 & value );
        tgls[4].value = 0x00001000 == ( 0x00001000 & value );
        tgls[5].value = 0x00000100 == ( 0x00000100 & value );
        tgls[6].value = 0x00000010 == ( 0x00000010 & value );
        tgls[7].value = 0x00000001 == ( 0x00000001 & value );
    }

    private int GetExtractSettingValue( UIToggle[] tgls )
    {
        // Each flag is applied at most once to a zero start, so the XORs give the same result as
        // OR. For example, toggles 1 and 6 on yield 0x01000010, which SetExtractSettingValue reads
        // back unchanged.
        int value = 0;
        if ( tgls[0].value )
            value ^= 0x10000000;
        if ( tgls[1].value )
            value ^= 0x01000000;
        if ( tgls[2].value )
            value ^= 0x00100000;
        if ( tgls[3].value )
            value ^= 0x00010000;
        if ( tgls[4].value )
            value ^= 0x00001000;
        if ( tgls[5].value )
            value ^= 0x00000100;
        if ( tgls[6].value )
            value ^= 0x00000010;
        if ( tgls[7].value )
            value ^= 0x00000001;

        return value;
    }

    private void OnClickRare( GameObject go )
    {
        // The whole row is recomputed from the toggles rather than flipping one bit, so the saved
        // value matches the row as it stands when the click is handled.
        int value = GetExtractSettingValue( m_tglTypeRare );
        KMonoSingletonGeneratable<KSettingManager>.Instance.ExtractRareValue = value;
    }

    private void OnClickLegend( GameObject go )
    {
        int value = GetExtractSettingValue( m_tglTypeLegend );
        KMonoSingletonGeneratable<KSettingManager>.Instance.ExtractLegendValue = value;
    }

    private void OnClickSet( GameObject go )
    {
        int value = GetExtractSettingValue( m_tglTypeSet );
        KMonoSingletonGeneratable<KSettingManager>.Instance.ExtractSetValue = value;
    }

    private void OnClickLegendWing( GameObject go )
    {
        // The wing setting is a plain bool kept apart from the legend mask.
        KMonoSingletonGeneratable<KSettingManager>.Instance.ExtractLegendWing = m_tglLegendWing.value;
    }
}
