/*
 * Offers a single gamble or a ten-plus-one gamble for one gamble entry and shows what each costs.
 * SetGambleIndex must run before either button is clicked. It stores the index and, for
 * item-priced entries, the price item index that the click handlers read back. Each click checks
 * free inventory slots, then sends a regular gamble request, or a stone request when enough price
 * items are owned. Entry 1012 instead checks m_diamond against the price and skips the slot check.
 */
using UnityEngine;
using TypeDefine;

public class KGambleSelectWindow : KWindow {

    int m_gambleIndex;

    UISprite m_sprPriceImg1 = null;
    UISprite m_sprPriceImg2 = null;
    UILabel m_labPrice1 = null;
    UILabel m_labPrice2 = null;
    UILabel m_labMsg = null;

    UILabel m_lab1 = null;
    UILabel m_lab2 = null;

    /// <summary>
    /// Set only by SetGambleIndex when the entry has a price item. Otherwise it keeps its earlier
    /// value, which is 0 at first.
    /// </summary>
    int m_priceItemIndex;

    public override bool Init()
    {
        base.Init();

        m_sprPriceImg1 = KUtil.FindComponentByName<UISprite>(gameObject, "price_1");
        m_labPrice1 = KUtil.FindComponentByName<UILabel>(m_sprPriceImg1.gameObject, "price");
        m_sprPriceImg2 = KUtil.FindComponentByName<UISprite>(gameObject, "price_2");
        m_labPrice2 = KUtil.FindComponentByName<UILabel>(m_sprPriceImg2.gameObject, "price");

        UIButton btn = KUtil.FindComponentByName<UIButton>(gameObject, "btn_1");
        m_labMsg = KUtil.FindComponentByName<UILabel>(gameObject, "msg");
        m_lab1 = KUtil.FindComponentByName<UILabel>(btn.gameObject, "lab");
        UIEventListener.Get(btn.gameObject).onClick = OnClickOne;

        btn = KUtil.FindComponentByName<UIButton>(gameObject, "btn_2");
        m_lab2 = KUtil.FindComponentByName<UILabel>(btn.gameObject, "lab");
        UIEventListener.Get(btn.gameObject).onClick = OnClickTen;

        InitGlobal();

        return true;
    }

    /// <summary>
    /// Language settings 3 and 4 get text 277 appended to the counts. All other settings show the
    /// bare counts.
    /// </summary>
    void InitGlobal()
    {
        int lang_idx = KMonoSingletonGeneratable<KSettingManager>.Instance.Language;
        if (3 == lang_idx || 4 == lang_idx)
        {
            m_lab1.text = KString.Format("1 {0}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(277));
            m_lab2.text = KString.Format("10 + 1 {0}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(277));
        }
        else
        {
            m_lab1.text = "1";
            m_lab2.text = "10 + 1";
        }
    }

    public void SetGambleIndex(int index)
    {
        m_gambleIndex = index;

        KGambleData gambleData = KMonoSingletonGeneratable<KDataManager>.Instance.GetGambleData(index);
        // The bracketed hex tags are NGUI colour codes: the entry's text appears in green, then UI
        // text 53 in white.
        m_labMsg.text = KString.Format("[00FF00]{0}\n[FFFFFF]{1}"
                                        , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(gambleData.m_langIdx)
                                        , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(53));

        // Gold entries show the gold price and ten times that price. Example: m_price 100 gives x
        // 100 and x 1000, even though the button reads 10 + 1.
        if (gambleData.m_priceType == ePRICE_TYPE.GOLD)
        {
            m_sprPriceImg1.spriteName = "inven_010";
            m_labPrice1.text = KString.Format("x {0}", gambleData.m_price);
            m_sprPriceImg2.spriteName = "inven_010";
            m_labPrice2.text = KString.Format("x {0}", gambleData.m_price * 10);
        }
        else
        {
            // Each button shows the price item only if the owned count covers it, and falls back
            // to m_price otherwise. Example: with m_priceItemCount 2 and 15 owned, the first
            // button shows x 2, but 15 is below 20, so the second shows m_price * 10.
            if (gambleData.m_priceItemIdx != 0)
            {
                KItemData item = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(gambleData.m_priceItemIdx);
                int slot = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemCountByIndex(gambleData.m_priceItemIdx);
                m_priceItemIndex = gambleData.m_priceItemIdx;
                
                if (slot >= gambleData.m_priceItemCount)
                {
                    m_sprPriceImg1.spriteName = item.m_image;
                    m_labPrice1.text = KString.Format("x {0}", gambleData.m_priceItemCount);
                    if (slot >= gambleData.m_priceItemCount * 10)
                    {
                        m_sprPriceImg2.spriteName = item.m_image;
                        m_labPrice2.text = KString.Format("x {0}", gambleData.m_priceItemCount * 10);
                    }
                    else
                    {
                        m_sprPriceImg2.spriteName = "inven_003";
                        m_labPrice2.text = KString.Format("x {0}", gambleData.m_price * 10);
                    }
                }
                else
                {
                    m_sprPriceImg1.spriteName = "inven_003";
                    m_labPrice1.text = KString.Format("x {0}", gambleData.m_price);
                    m_sprPriceImg2.spriteName = "inven_003";
                    m_labPrice2.text = KString.Format("x {0}", gambleData.m_price * 10);
                }

            }
            else
            {
                // When no price item is configured, both buttons show m_price.
                m_sprPriceImg1.spriteName = "inven_003";
                m_labPrice1.text = KString.Format("x {0}", gambleData.m_price);
                m_sprPriceImg2.spriteName = "inven_003";
                m_labPrice2.text = KString.Format("x {0}", gambleData.m_price * 10);
            }
        }
    }

    void OnClickOne(GameObject go)
    {
        KGambleData gambleData = KMonoSingletonGeneratable<KDataManager>.Instance.GetGambleData(m_gambleIndex);
        // For entry 1012, the request goes out only when m_diamond covers m_price. Otherwise
        // nothing happens and no message is shown.
        if (m_gambleIndex == 1012)
		{
			if(KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond >= gambleData.m_price)
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE(m_gambleIndex, 1);
		}
		else
		{
			// One free slot is needed for one result. With none, text 14 is shown and no request
			// is sent.
			int slot = KMonoSingletonGeneratable<KMy>.Instance.User.GetRemainSlot();
			if(1 > slot)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK
															, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200)
															, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(14)
															);
				return;
			}
            KGambleData gData = KMonoSingletonGeneratable<KDataManager>.Instance.GetGambleData(m_gambleIndex);
            // Gold entries go straight to the request, and the gold amount is not checked here.
            if (gData.m_priceType == ePRICE_TYPE.GOLD)
            {
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE(m_gambleIndex, 1);
            }
            else
            {
                int nHave = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemCountByIndex(m_priceItemIndex);
                // A nonzero token count that covers m_priceItemCount sends the token request.
                // Otherwise the request goes out with the gem price.
                if (nHave > 0 && nHave >= gData.m_priceItemCount)
                {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE_STONE(m_gambleIndex, 1);
                }
                else
                {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE(m_gambleIndex, 1);
                }
            }
		}
    }

    /// <summary>
    /// Same flow as OnClickOne, for ten pulls.
    /// </summary>
    void OnClickTen(GameObject go)
    {
        KGambleData gambleData = KMonoSingletonGeneratable<KDataManager>.Instance.GetGambleData(m_gambleIndex);
        if (m_gambleIndex == 1012)
		{
			// For entry 1012, m_diamond must cover ten times m_price.
			if(KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond >= gambleData.m_price * 10)
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE(m_gambleIndex, 10);
		}
		else
		{
			int slot = KMonoSingletonGeneratable<KMy>.Instance.User.GetRemainSlot();
			// Eleven free slots match the ten-plus-one label. With fewer, text 15 is shown and no
			// request is sent.
			if(11 > slot)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK
															, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200)
															, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(15)
															);
				return;
			}
            KGambleData gData = KMonoSingletonGeneratable<KDataManager>.Instance.GetGambleData(m_gambleIndex);
            if (gData.m_priceType == ePRICE_TYPE.GOLD)
            {
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE(m_gambleIndex, 10);
            }
            else
            {
                int nHave = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemCountByIndex(m_priceItemIndex);
                // The token count must reach both 10 and m_priceItemCount * 10, matching what the
                // price label showed.
                if (nHave >= 10 && nHave >= gData.m_priceItemCount * 10)
                {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE_STONE(m_gambleIndex, 10);
                }
                else
                {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE(m_gambleIndex, 10);
                }
            }
		}
    }
}
