/*
 * Test panel for spawning monsters: up to eight rows each take a monster index and a champion
 * toggle, and one label sets the level for all of them. Create spawns the filled rows around the
 * current generation point. It lists each monster's attack and max HP in a grid on the game
 * window, then hides this panel. Clear empties every row and reopens the panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One input row: the typed monster index and whether to spawn it as SPECIAL grade.
/// </summary>
public class KTestMonData
{
    public UILabel m_labMonIndex = null;
    public UIToggle m_tglIsChampion = null;
}

public class KTestWindow : KWindow
{
    UILabel                 m_labMonsterLevel       = null;
    List<KTestMonData>      m_testMonDatas          = new List<KTestMonData>();

    public KTestWindow()
    {
    }

    public override bool Init()
    {
        base.Init();

        GameObject go = KUtil.FindGameObjectByName(gameObject, "mon_level", true);
        m_labMonsterLevel = KUtil.FindComponentByName<UILabel>(go, "label");
        // Rows are child objects named "1" to "8", each holding a "label" and a "toggle".
        for (int i = 0; i < 8; ++i)
        {
            KTestMonData data = new KTestMonData();
            int index = i + 1;
            go = KUtil.FindGameObjectByName(gameObject, index.ToString(), true);
            data.m_labMonIndex = KUtil.FindComponentByName<UILabel>(go, "label");
            data.m_tglIsChampion = KUtil.FindComponentByName<UIToggle>(go, "toggle");
            m_testMonDatas.Add(data);
        }

        go = KUtil.FindGameObjectByName(gameObject, "btn_0", true);
        UIEventListener e0 = UIEventListener.Get(go);
        e0.onClick = OnClickCreate;

        GameObject btn1 = KUtil.FindGameObjectByName(gameObject, "btn_1", true);
        UIEventListener e1 = UIEventListener.Get(btn1);
        e1.onClick = OnClickClear;

        return true;
    }

    /// <summary>
    /// Reopens the panel with the level label emptied.
    /// </summary>
    public void ReOpen()
    {
        m_labMonsterLevel.text = string.Empty;
        gameObject.SetActive(true);
    }

    void CreateMonster()
    {
        GameObject parent = KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.gameObject;
        // The result list belongs to the game window, not to this panel, and is shown and cleared
        // on each create.
        UIScrollView sv = KUtil.FindComponentByName<UIScrollView>(parent, "mon_scrollview");
        sv.gameObject.SetActive(true);
        UIGrid grid = KUtil.FindComponentByName<UIGrid>(parent, "mon_grid");
        NGUITools.DestroyChildren(grid.transform);

        KAgentZone az = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
        GameObject gp = az.GetCurrentGenPoint();
        Vector3 basepos = gp.transform.position;
        float radius = 2f;

        // The level label must hold an integer; int.Parse throws on empty or non-numeric text.
        int monsterlevel = int.Parse(m_labMonsterLevel.text);

        for (int i = 0; i < m_testMonDatas.Count; ++i)
        {
            KTestMonData data = m_testMonDatas[i];
            // Rows with no index are skipped, so only filled rows spawn monsters.
            if (string.IsNullOrEmpty(data.m_labMonIndex.text))
                continue;

            int index = int.Parse(data.m_labMonIndex.text);
            eUNIT_GRADE grade = eUNIT_GRADE.NORMAL;
            if (data.m_tglIsChampion.value)
                grade = eUNIT_GRADE.SPECIAL;

            // Each monster lands at a random point in a 4x4 square centred on the generation
            // point, at its height.
            float x = UnityEngine.Random.Range(basepos.x - radius, basepos.x + radius);
            float z = UnityEngine.Random.Range(basepos.z - radius, basepos.z + radius);

            Vector3 pos = new Vector3(x, basepos.y, z);
            KHyperMonster mon = KMonoSingletonGeneratable<KActorManager>.Instance.CreateHyperMonster(monsterlevel, index, pos, Quaternion.identity, grade, null);
            // Offsets the avatar 50 units up inside the monster object.
            mon.Avatar.gameObject.transform.localPosition = new Vector3(0f, 50f, 0f);
            mon.ChangeUpdateImmediate(eUNIT_STATE.READY);

            {
                GameObject donot_display_hp_bar = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_monInfo");
                UILabel labMonName = donot_display_hp_bar.GetComponent<UILabel>();
                // NGUI colour tags: attack in red on the first line, max HP in green on the
                // second, both cut to whole numbers.
                labMonName.text = KString.Format("[ff0000]{0}\n[00ff00]{1}", (long)(mon.Ablility.Attack),(long)(mon.Ablility.m_maxHP));
                KUtil.AttachNodeIdentity(grid.gameObject, donot_display_hp_bar);
            }
        }

        grid.Reposition();
    }

    void OnClickCreate(GameObject go)
    {
        CreateMonster();
        // Hidden after spawning; ReOpen shows the panel again.
        gameObject.SetActive(false);
    }

    void OnClickClear(GameObject go)
    {
        for (int i = 0; i < m_testMonDatas.Count; ++i)
        {
            m_testMonDatas[i].m_labMonIndex.text = string.Empty;
            m_testMonDatas[i].m_tglIsChampion.value = false;
        }
        ReOpen();
    }
}
