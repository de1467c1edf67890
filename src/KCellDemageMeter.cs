/*
 * Shows one row of a damage meter. Init takes the UILabel on this object and a UISprite from it or
 * its children. SetData writes the actor's name, damage and hit count, choosing the damage color
 * tag and the icon by element type. Init must run before SetVisible or SetData.
 */
using UnityEngine;

public class KCellDemageMeter : MonoBehaviour
{
    private KDamageData m_demageData = null;
    private UILabel m_label = null;
    private UISprite m_sprMark = null;

    public void Init()
	{
        m_label = GetComponent<UILabel>();
        // GetComponentInChildren skips inactive objects, so the mark sprite must be active when
        // Init runs.
        m_sprMark = GetComponentInChildren<UISprite>();
	}

	public void SetVisible(bool visible)
	{
        m_label.gameObject.SetActive(visible);
        m_sprMark.gameObject.SetActive(visible);
	}

	public void SetData(KDamageData data)
	{
        // Every branch uses left alignment and the same layout, and only the damage color tag and
        // the icon sprite vary. The cast truncates the damage, so 1234.9 with count 7 gives the
        // name line followed by " 1234, 7". NONE, DARK, LIGHT and any unlisted element share
        // icon_attribute_03.
        if (data.elementType == eELEMENT.NONE)
        {
            m_label.alignment = NGUIText.Alignment.Left;
            m_label.text = KString.Format("[7CFC00]{0}\n [FFFFFF]{1}, {2}\n", data.ActorName, (int)data.damage, data.count);
            m_sprMark.spriteName = "icon_attribute_03";
        }
        else if (data.elementType == eELEMENT.REFLECT)
        {
            m_label.alignment = NGUIText.Alignment.Left;
            m_label.text = KString.Format("[7CFC00]{0}\n [CC00CC]{1}, {2}\n", data.ActorName, (int)data.damage, data.count);
            m_sprMark.spriteName = "icon_attribute_05";
        }
        else if (data.elementType == eELEMENT.FIRE)
        {
            m_label.alignment = NGUIText.Alignment.Left;
            m_label.text = KString.Format("[7CFC00]{0}\n [DC143C]{1}, {2}\n", data.ActorName, (int)data.damage, data.count);
            m_sprMark.spriteName = "icon_attribute_01";
        }
        else if (data.elementType == eELEMENT.POISON)
        {
            m_label.alignment = NGUIText.Alignment.Left;
            m_label.text = KString.Format("[7CFC00]{0}\n [32CD32]{1}, {2}\n", data.ActorName, (int)data.damage, data.count);
            m_sprMark.spriteName = "icon_attribute_04";
        }
        else if (data.elementType == eELEMENT.COLD)
        {
            m_label.alignment = NGUIText.Alignment.Left;
            m_label.text = KString.Format("[7CFC00]{0}\n [3366FF]{1}, {2}\n", data.ActorName, (int)data.damage, data.count);
            m_sprMark.spriteName = "icon_attribute_06";
        }
        else if (data.elementType == eELEMENT.DARK)
        {
            m_label.alignment = NGUIText.Alignment.Left;
            m_label.text = KString.Format("[7CFC00]{0}\n [999999]{1}, {2}\n", data.ActorName, (int)data.damage, data.count);
            m_sprMark.spriteName = "icon_attribute_03";
        }
        else if (data.elementType == eELEMENT.LIGHT)
        {
            m_label.alignment = NGUIText.Alignment.Left;
            m_label.text = KString.Format("[7CFC00]{0}\n [FFFF33]{1}, {2}\n", data.ActorName, (int)data.damage, data.count);
            m_sprMark.spriteName = "icon_attribute_03";
        }
        else
        {
            // Any element value not matched above lands here, with its own color tag and the
            // shared icon.
            m_label.alignment = NGUIText.Alignment.Left;
            m_label.text = KString.Format("[7CFC00]{0}\n [000000]{1}, {2}\n", data.ActorName, (int)data.damage, data.count);
            m_sprMark.spriteName = "icon_attribute_03";
        }
	}
}
