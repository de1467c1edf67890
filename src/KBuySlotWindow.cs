/*
 * Confirms the purchase of one more bag slot. UpdateWindow and OnClickBuy both derive the slot
 * shop index from the champion's current bag slot count, so the price shown and the price checked
 * follow the same rule.
 */
using UnityEngine;

public class KBuySlotWindow : KWindow
{

    UILabel m_labPrice;
    UILabel m_labHave;

    public KBuySlotWindow()
    {

    }

    public override bool Init()
    {
        base.Init();

        m_labPrice = KUtil.FindComponentByName<UILabel>(gameObject, "price");
        m_labHave = KUtil.FindComponentByName<UILabel>(gameObject, "have");

        GameObject goBtnOK = KUtil.FindGameObjectByName(gameObject, "btn_ok");
        UIEventListener.Get(goBtnOK).onClick = OnClickBuy;

        UILabel labMsg = KUtil.FindComponentByName<UILabel>(gameObject, "msg");
        labMsg.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3005);
        return true;
    }

    public override void UpdateWindow()
    {
        // The index is 1001 plus the slots owned beyond 12. With 12 slots it is 1001 and with 14
        // it is 1003, so the index moves to the next table entry as the count grows.
        int idx = 1001 + ((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_bagSlotCount - 12);

        KSlotShopData slotData = KMonoSingletonGeneratable<KDataManager>.Instance.GetSlotShopData(idx);
        m_labPrice.text = KString.FormatSubstring("{0:N}", ".", slotData.m_price);

        m_labHave.text = KString.FormatSubstring("{0:N}", ".", KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond);
    }

    void OnClickBuy(GameObject go)
    {
        int idx = 1001 + ((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_bagSlotCount - 12);

        KSlotShopData slotData = KMonoSingletonGeneratable<KDataManager>.Instance.GetSlotShopData(idx);

        // Diamonds are checked on the client. If the user is short, a message box appears and no
        // request is sent.
        if (slotData.m_price > KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(17), null);

            return;
        }

        // The request sends the derived index, and the window closes right after it goes out.
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_BAG(idx);

        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(this);
    }
}
