/*
 * Small chat panel with two fixed cells that show the newest chat messages. Init creates the cells
 * once and wires the chat button. UpdateChatting fills the cells from the chat manager's current
 * messages, newest last. The button opens the full chat window only when no other window blocks
 * it, then hides this panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class KSmallChattingWindow : KWindow
{
    UIButton        m_btnChat           = null;
    UIGrid          m_grid              = null;
    UIScrollView    m_scrollView        = null;
    const int       MAX_CHAT_COUNT      = 2;
    /// <summary>
    /// Cells are created once in Init and reused; UpdateChatting only changes their content and
    /// visibility.
    /// </summary>
    KCellChat[]     m_cellChats         = new KCellChat[MAX_CHAT_COUNT];

    public KSmallChattingWindow()
    {
    }

    /// <summary>
    /// Unity calls this after Init has created the cells, so the first content fill and the layout
    /// happen here.
    /// </summary>
    public void Start()
    {
        UpdateChatting();
        m_scrollView.ResetPosition();
        m_grid.Reposition();
    }

    public override bool Init()
    {
        base.Init();

        m_grid              = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
        m_scrollView        = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");
        m_btnChat           = KUtil.FindComponentByName<UIButton>(gameObject, "btn_chat");
        UIEventListener e   = UIEventListener.Get(m_btnChat.gameObject);
        e.onClick = OnClickChat;

        // Clears any cells left in the prefab before the fixed set is created.
        NGUITools.DestroyChildren(m_grid.transform);
        for (int i = 0; i < MAX_CHAT_COUNT; ++i)
        {
            GameObject instCell = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_chat_s");
            m_cellChats[i] = instCell.AddComponent<KCellChat>();
            m_cellChats[i].Init();
            KUtil.AttachNodeIdentity(m_grid.gameObject, instCell);
        }
        m_scrollView.ResetPosition();
        m_grid.Reposition();

        return true;
    }

    /// <summary>
    /// Fills from the bottom cell upward with messages taken from the end of the list. With three
    /// messages, cell 1 gets the last one and cell 0 the one before it. With one message, cell 1
    /// gets it and cell 0 is hidden.
    /// </summary>
    public void UpdateChatting()
    {
        List<KChatMessage> messages = KMonoSingletonGeneratable<KChattingManager>.Instance.GetCurrentChattingMessages();
        int cur = MAX_CHAT_COUNT - 1;
        for (int i = messages.Count - 1; i >= 0; --i)
        {
            KChatMessage msg = messages[i];
            m_cellChats[cur].SetMsg(msg);
            --cur;
            if (cur < 0)
                break;
        }
        // Goes negative when there are more messages than cells, which skips the hiding loop.
        int emptyCells = MAX_CHAT_COUNT - messages.Count;
        for (int i = 0; i < emptyCells; ++i)
            m_cellChats[i].SetVisible(false);
    }

    void OnClickChat(GameObject go)
    {
        // Opens the full chat only when no windows are open, or exactly one is open and a pause
        // window exists; any other count returns early.
        if (KMonoSingletonGeneratable<KGUI>.Instance.GetWindowCount() == 1)
        {
            if (null == KMonoSingletonGeneratable<KGUI>.Instance.PauseWindow)
                return;
        } else
            if (KMonoSingletonGeneratable<KGUI>.Instance.GetWindowCount() != 0)
                return;
        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIChatting();
        // Hides this small panel while the full chat is open.
        KMonoSingletonGeneratable<KGUI>.Instance.SmallChattingWindow.gameObject.SetActive(false);
    }

    void OnClickShowItem(GameObject go)
    {
        // The clicked object's name must be a numeric message id; int.Parse throws on any other
        // text.
        int uniqueid = int.Parse(go.name);
        KChatMessage message = KMonoSingletonGeneratable<KChattingManager>.Instance.GetChatMessageByUniqueID(uniqueid);
        // Returns quietly when the message is gone or carries no item.
        if (message == null)
            return;
        if (message.m_item == null)
            return;
        KItem item = KUtil.W2ItemToKItem(message.m_item);
        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItemBoast();
        KMonoSingletonGeneratable<KGUI>.Instance.ItemBoastWindow.VisibleItem(item);
    }
}
