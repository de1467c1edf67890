/*
 * Lists the chat ban table as rows with a release button, rebuilding every row from
 * KChattingManager on each update and after each release.
 */
using UnityEngine;

public class KBanWindow : KWindow
{
    UIGrid m_grid;
    UIScrollView m_scrollView;
    public KBanWindow()
    {

    }

    public override bool Init()
    {
        base.Init();

        m_grid = KUtil.FindComponentByName< UIGrid >(gameObject, "grid");
        m_scrollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");
        return true;
    }

    public override void UpdateWindow()
    {
        UpdateBanList();
    }

    void UpdateBanList()
    {
        // All rows are destroyed first, so the grid mirrors the current table, and null or empty
        // nicks get no row.
        NGUITools.DestroyChildren(m_grid.transform);

        for (int i = 0; i < KMonoSingletonGeneratable<KChattingManager>.Instance.m_banTable.Count; ++i)
        {
            string nick = KMonoSingletonGeneratable<KChattingManager>.Instance.m_banTable[i];
            if(string.IsNullOrEmpty(nick) == true)
            {
                continue;
            }

            GameObject obj = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_ban");

            UILabel labNick = KUtil.FindComponentByName<UILabel>(obj, "nick");
            UIButton btnRelease = KUtil.FindComponentByName<UIButton>(obj, "btn_release");

            UIEventListener.Get(btnRelease.gameObject).onClick = OnClickBanRelease;
            labNick.text = nick;
            // The button object is renamed to the nickname so that OnClickBanRelease can tell
            // which entry to release from go.name alone.
            btnRelease.gameObject.name = nick;
            KUtil.AttachNodeIdentity(m_grid.gameObject, obj);
        }

        // Lays out the new rows and snaps the scroll view back to its start.
        m_grid.Reposition();
        m_scrollView.ResetPosition();
        m_grid.repositionNow = true;
    }

    void OnClickBanRelease(GameObject go)
    {
        KMonoSingletonGeneratable<KChattingManager>.Instance.ReleaseBan(go.name);
        UpdateBanList();
    }
}
