using UnityEngine;
using System.Collections;

/// <summary>
/// Dungeon 씬에서만 사용 필요
/// Map 생성을 담당하는 클래스
/// </summary>
public class KAppMap : MonoBehaviour
{
    private GameObject m_go;

    // Use this for initialization
    void Start()
    {
        KMonoSingletonGeneratable<KMapManager>.Instance.Init();
        m_go = GameObject.Find("Tile_1_brick_A");
    }
    
    // Update is called once per frame
    void Update()
    {
        // for Test code
        if (Input.GetMouseButtonDown(0))
        {
            // Each left click starts another build coroutine, even while one is still running.
            StartCoroutine(CoCreateMap());
        }
    }

    /// <summary>
    /// Freezes game time while the dungeon is built, then waits four extra frames before resuming
    /// normal speed.
    /// </summary>
    IEnumerator CoCreateMap()
    {
        Time.timeScale = 0;

        yield return StartCoroutine(
            KMonoSingletonGeneratable<KMapManager>.Instance.CoCreateDugeon()
            );

        yield return null;
        yield return null;
        yield return null;
        yield return null;

        Time.timeScale = 1;
    }

    IEnumerator CoResetMap()
    {
        yield return StartCoroutine(
            KMonoSingletonGeneratable<KMapManager>.Instance.Reset()
            );
    }
}
