/*
 * Builds one skin shop cell. Init finds its widgets, fills the title, texts, icon and store price
 * from the costume and package records, then shows either the preview and buy buttons or the equip
 * button, depending on whether the user already owns the skin. Preview dresses the mannequin,
 * while equip and buy send network requests. Init must run before any click, as the handlers read
 * m_data and m_packageData set there.
 */
using UnityEngine;

public class KCellSkin : MonoBehaviour
{
    private KCostumeItemData m_data;
    private KPackageData m_packageData;
    private UILabel m_labTitle;
    private UILabel m_labDescription;
    private UILabel m_labRefer;
    private UITexture m_texBonusIcon;

    private KButton m_btnBuy;
    private UILabel m_LabMonetaryUnit;
    private UILabel m_labPrice;

    private GameObject m_goPreviewButton;
    private GameObject m_goEquipButton;

    public void Init(KCostumeItemData data)
    {
        m_data = data;
        m_packageData = KDataManager.Instance.GetPackageShopData(m_data.m_index);

        m_labTitle = KUtil.FindComponentByName<UILabel>(gameObject, "lab_title");
        m_labTitle.maxLineCount = 1;

        m_labDescription = KUtil.FindComponentByName<UILabel>(gameObject, "lab_desc");

        m_labRefer = KUtil.FindComponentByName<UILabel>(gameObject, "lab_info");

        m_texBonusIcon = KUtil.FindComponentByName<UITexture>(gameObject, "icon");

        m_goPreviewButton = KUtil.FindGameObjectByName(gameObject, "btn_preview");
        UIEventListener.Get(m_goPreviewButton).onClick = OnClickPreview;

        m_goEquipButton = KUtil.FindGameObjectByName(gameObject, "btn_equip");
        UIEventListener.Get(m_goEquipButton).onClick = OnClickEquip;

        m_btnBuy = KUtil.FindComponentByName<KButton>(gameObject, "btn_buy");
        m_labPrice = KUtil.FindComponentByName<UILabel>(m_btnBuy.gameObject, "lab_price");
        m_LabMonetaryUnit = KUtil.FindComponentByName<UILabel>(m_btnBuy.gameObject, "spr");
        // The currency label is enabled and filled here, but its object is deactivated further
        // down, so only the price label shows on the buy button.
        m_LabMonetaryUnit.enabled = true;
        m_LabMonetaryUnit.text = TalreLorDataManager.Instance.GetmonetaryUnitbyUserInfo();
        UIEventListener.Get(m_btnBuy.gameObject).onClick = OnClickBuy;

        m_labTitle.text = KLanguageManager.Instance.GetItemText(m_data.m_langItemIdx);

        m_labDescription.maxLineCount = 1;
        m_labDescription.text = KLanguageManager.Instance.GetText(230);
        m_labRefer.text = KLanguageManager.Instance.GetText(231);

        m_texBonusIcon.mainTexture = Resources.Load(KString.Format("texture/icon/skin/{0}", m_data.m_icon)) as Texture;

        m_LabMonetaryUnit.gameObject.SetActive(false);
        // The price text comes from the billing system by the package's product ID, not from the
        // package table.
        m_labPrice.text = KBillingSystem.Instance.GetPriceAosProductById(m_packageData.m_productID);

        var costumeInfo = KMy.Instance.User.GetSkinInfoByIndex(m_data.m_index);
        // Ownership is checked only here; the buttons are not switched again until Init runs
        // again.
        if (costumeInfo != null)
        {
            m_goPreviewButton.SetActive(false);
            m_btnBuy.gameObject.SetActive(false);
            m_goEquipButton.SetActive(true);
        }
        else
        {
            m_goPreviewButton.SetActive(true);
            m_btnBuy.gameObject.SetActive(true);
            m_goEquipButton.SetActive(false);
        }

        InitGlobal();
    }

    /// <summary>
    /// For English only, the info and description labels get larger fixed sizes, and the
    /// description may wrap to any number of lines instead of one.
    /// </summary>
    private void InitGlobal()
    {
        if (KLanguageManager.Instance.CurrentLangIndex == (int)eLANGUAGE.ENG)
        {
            m_labRefer.width = 400;
			m_labRefer.height = 100;
            m_labDescription.maxLineCount = 0;
            m_labDescription.transform.localPosition = new Vector3(-5, 0, 0);
            m_labDescription.width = 300;
            
        }
    }

    private void OnClickPreview(GameObject go)
    {
        // The mannequin is moved, with its children, to the RTT layer for the skin window's
        // camera, and that camera's height is set from the costume record.
        KActorManager.Instance.Mannequin.EquipCostume(m_data.m_index, KMy.Instance.ChampInfo.m_lawMakerIndex);
        KUtil.SetLayer(KActorManager.Instance.Mannequin.gameObject, LayerMask.NameToLayer("RTT"), true);
        KGUI.Instance.SkinWindow.SetCameraHeight(m_data.m_cameraHeight);
    }

    private void OnClickEquip(GameObject go)
    {
        // Returns early if the skin isn't owned or is already the equipped one, so no redundant
        // request is sent.
        var costumeInfo = KMy.Instance.User.GetSkinInfoByIndex(m_data.m_index);
        if (costumeInfo == null)
            return;

        if (KMy.Instance.User.m_equipedSkinID == costumeInfo.m_costumeID)
            return;

        KNetwork.Instance.REQ_EQUIP_SKIN(costumeInfo.m_costumeID);
    }

    private void OnClickBuy(GameObject go)
    {
        // Only CASH packages send a purchase request; the other price types do nothing here.
        switch ((ePRICE_TYPE)m_packageData.m_priceType)
        {
            case ePRICE_TYPE.AD:
                break;
            case ePRICE_TYPE.CASH:
                KNetwork.Instance.REQ_BUY_PACKAGE((int)m_packageData.m_index);
                break;
            case ePRICE_TYPE.DIAMOND:
                break;
            case ePRICE_TYPE.GOLD:
                break;
        }
    }
}
