/*
 * Shows one shop entry and turns a click into the matching buy request. Init binds child widgets
 * by name and fills the image, title and description from a KShopData row, then picks the price
 * display by price type. The click handler switches on the same price type and checks the user's
 * balance for diamond, gold and mileage prices. It then either shows a message box or sends a buy
 * request over KNetwork.
 */
using UnityEngine;

public class KShopItem : MonoBehaviour
{
    /// <summary>
    /// Row set by Init and read again on click, so Init must run before any click.
    /// </summary>
    KShopData m_data;

    UITexture m_image;
    UILabel m_title;
    UILabel m_description;
    UIButton m_button;
    UITexture m_priceImg;
    UILabel m_priceCount;

    UILabel m_text;

    public void Init(KShopData data)
    {
        m_data = data;

        m_image = KUtil.FindComponentByName<UITexture>(gameObject, "img");
        m_title = KUtil.FindComponentByName<UILabel>(gameObject, "title");
        m_description = KUtil.FindComponentByName<UILabel>(gameObject, "desc");
        m_button = KUtil.FindComponentByName<UIButton>(gameObject, "btn");
        m_priceImg = KUtil.FindComponentByName<UITexture>(m_button.gameObject, "price_img");
        m_priceCount = KUtil.FindComponentByName<UILabel>(m_button.gameObject, "price_count");
        // The price count and button text are held to one line, and the button text also gets a
        // fixed font size of 24.
        m_priceCount.maxLineCount = 1;
        m_text = KUtil.FindComponentByName<UILabel>(m_button.gameObject, "text");
        m_text.maxLineCount = 1;
        m_text.fontSize = 24;

        UIEventListener.Get(m_button.gameObject).onClick = OnClickButton;

        m_image.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", m_data.m_imageName)) as Texture;

        m_title.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(m_data.m_langIdx);

        // itemData may be null. In that case the color and mileage icon steps are skipped, while
        // the item text lookup below still uses the raw index.
        KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_data.m_itemIndex);

        if (itemData != null)
        {
            // The color comes from the item class and from whether m_dropFloor is 0.
            Color iconColor = KItem.GetItemColor(itemData.m_class, itemData.m_dropFloor == 0);

            m_description.color = iconColor;
        }

        string text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(m_data.m_itemIndex);

        // With a bonus, the item text itself is the format string for the count, and the bonus
        // label and bonus count are appended. Without a bonus the result reads as name then x and
        // the count. With count 3 and no bonus, this gives "name x3".
        if (m_data.m_bonusItemCount > 0)
        {
            m_description.text = KString.Format(text, m_data.m_itemCount);
            m_description.text += KString.Format("{0} x{1}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(148),m_data.m_bonusItemCount);
        }
        else
        {
            m_description.text = KString.Format("{0} x{1}", text, m_data.m_itemCount);
        }

        // Each price type decides which of the icon, count and text widgets stay visible. AD shows
        // the video icon and a fixed UI text, and CASH shows only the store price text. Diamond,
        // gold and mileage show their currency icon with a formatted price count.
        switch((ePRICE_TYPE)m_data.m_priceType)
        {
            case ePRICE_TYPE.AD:
                m_priceImg.gameObject.SetActive(true);
                m_priceCount.gameObject.SetActive(true);

                m_priceImg.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", "item_icon_video")) as Texture;
                m_priceCount.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(149);
                break;
            case ePRICE_TYPE.CASH:
                m_priceImg.gameObject.SetActive(false);
                m_priceCount.gameObject.SetActive(false);
                m_text.gameObject.SetActive(true);

                m_text.text = KMonoSingletonGeneratable<KBillingSystem>.Instance.GetPriceAosProductById(m_data.m_productID);
                break;
            case ePRICE_TYPE.DIAMOND:
                m_priceImg.gameObject.SetActive(true);
                m_priceCount.gameObject.SetActive(true);
                m_text.gameObject.SetActive(false);

                m_priceImg.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", "item_icon_diamond")) as Texture;
                m_priceCount.text = KString.FormatSubstring("{0:N}", ".", m_data.m_priceCount);
                break;
            case ePRICE_TYPE.GOLD:
                m_priceImg.gameObject.SetActive(true);
                m_priceCount.gameObject.SetActive(true);
                m_text.gameObject.SetActive(false);

                m_priceImg.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", "item_icon_gold")) as Texture;
                m_priceCount.text = KString.FormatSubstring("{0:N}", ".", m_data.m_priceCount);
                break;
            case ePRICE_TYPE.MILEAGE:
                m_priceImg.gameObject.SetActive(true);
                m_priceCount.gameObject.SetActive(true);
                m_text.gameObject.SetActive(false);

                // For mileage entries the main image switches to the item's own icon unless the
                // item is consumable.
                if ( itemData != null )
                {
                    if (itemData.m_type != eITEM_TYPE.CONSUMABLE)
                        m_image.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as Texture;
                }

                

                m_priceImg.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", "inven_000")) as Texture;
                m_priceCount.text = KString.FormatSubstring("{0:N}", ".", m_data.m_priceCount);
                break;
        }
    }

    /// <summary>
    /// Sends the purchase request for the entry's price type. AD starts an ad only when none is
    /// already playing, and CASH requests the buy at once. Diamond, gold and mileage compare the
    /// user's balance with m_priceCount, and a shortfall shows an OK box with a currency-specific
    /// text. Otherwise diamond and mileage ask for confirmation first and gold buys directly. For
    /// example, a price of 500 with 499 diamonds shows text 17, while 500 diamonds opens the
    /// confirm box.
    /// </summary>
    void OnClickButton(GameObject go)
    {
        switch ((ePRICE_TYPE)m_data.m_priceType)
        {
            case ePRICE_TYPE.AD:
                //광고보기          
                if (false == KMonoSingletonGeneratable<KAdsManager>.Instance.IsPlay)
                {
                    KMonoSingletonGeneratable<KNetwork>.Instance.SND_BEGIN_AD(m_data.m_index);
                }
                break;
            case ePRICE_TYPE.CASH:
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY(m_data.m_index);
                break;
            case ePRICE_TYPE.DIAMOND:
                if ((int)KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond < m_data.m_priceCount)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(
                        eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(17),
                        null,
                        null,
                        false);
                }
                else
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(
                        eMASSEGE_TYPE.OK_CANCEL,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(196),
                        delegate(GameObject sender)
                        {
                            KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY(m_data.m_index);
                        },
                        null,
                        false);
                }
                break;
            case ePRICE_TYPE.GOLD:
                // Gold is compared as a long, while diamonds and mileage points are compared as
                // int.
                if ((long)KMonoSingletonGeneratable<KMy>.Instance.User.m_gold < m_data.m_priceCount)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(
                        eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(18),
                        null,
                        null,
                        false);
                }
                else
                {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY(m_data.m_index);
                }
                break;
            case ePRICE_TYPE.MILEAGE:
                if ((int)KMonoSingletonGeneratable<KMy>.Instance.User.m_mPoint < m_data.m_priceCount)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(
                        eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(20),
                        null,
                        null,
                        false);
                }
                else
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(
                        eMASSEGE_TYPE.OK_CANCEL,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(195),
                        delegate(GameObject sender)
                        {
                            // Mileage purchases use a separate request from the other currencies.
                            KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_MILEAGE(m_data.m_index);
                        },
                        null,
                        false);
                }
                break;
        }
    }
}
