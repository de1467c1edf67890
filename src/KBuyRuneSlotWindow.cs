/*
 * Confirms the purchase of a rune slot. SetSlotIndex must run before OK is pressed, because it
 * stores the slot index and fills in that slot's price from the slot shop table next to the user's
 * diamond balance.
 */
using UnityEngine;

public class KBuyRuneSlotWindow : KWindow
{
    int m_slotIndex;
    UILabel m_labPrice;
    UILabel m_labHave;
    public KBuyRuneSlotWindow()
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
        labMsg.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(128);

        return true;
    }

    public void SetSlotIndex(int idx)
    {
        m_slotIndex = idx;

        KSlotShopData slotData = KMonoSingletonGeneratable<KDataManager>.Instance.GetSlotShopData(m_slotIndex);
        m_labPrice.text = KString.FormatSubstring("{0:N}", ".", slotData.m_price);

        m_labHave.text = KString.FormatSubstring("{0:N}",".", KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond);
    }

    void OnClickBuy(GameObject go)
    {
        // The price is looked up again from m_slotIndex, so the check uses current data. When
        // diamonds fall short, the player gets a message box and no request goes out.
        KSlotShopData slotData = KMonoSingletonGeneratable<KDataManager>.Instance.GetSlotShopData(m_slotIndex);

        if (slotData.m_price > KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(17), null);

            return;
        }

        // The purchase request carries m_slotIndex, and the window closes right after sending it.
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_PRESET(m_slotIndex);

        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(this);
    }

}
