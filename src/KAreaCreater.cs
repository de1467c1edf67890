/*
 * Builds a field of block prefabs from a minimap texture when Space is pressed. 32 block prefabs
 * are loaded. The texture is sampled on an m_countX by m_countY grid, and a random block is placed
 * at each cell whose pixel colour is close to m_color.
 */
using UnityEngine;

public class KAreaCreater : MonoBehaviour
{
    private Color m_color = KUtil.ConvertColor(40, 53, 64);

    private const int prefabCount = 32;
    public int m_countX = 128;
    public int m_countY = 128;
    private GameObject[] prefabs = new GameObject[prefabCount];

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            CreateArea();
        }
    }

    void CreateArea()
    {
        int i = 0;
        int j = 0;


        for (i = 0; i < prefabCount; ++i)
        {
            // The first 16 paths use j = 0 and the next 16 use j = 1. For example, i = 17 gives
            // index 2 and j = 1, so the path is "bg/geoms/block_1002".
            int index = (i % 16) + 1;
            string path = KString.Format("bg/geoms/block_{0}0{1:D2}", j, index);
            prefabs[i] = Resources.Load(path) as GameObject;

            if (i == 15)
            {
                j++;
            }
        }

        Texture2D texture = Resources.Load("bg/mini_maps/mm201200") as Texture2D;
        int w = texture.width;
        int h = texture.height;

        // This uses integer division, so a texture narrower than m_countX gives blockW 0, and
        // every sample in that row lands on pixel 0.
        int blockW = w / m_countX;
        int blockH = h / m_countY;

        int halfW = blockW / 2;
        int halfH = blockH / 2;

        int cnt = 0;
        for (int x = 0; x < m_countX; ++x)
        {
            for (int y = 0; y < m_countY; ++y)
            {
                // Each sample is taken at a cell centre. For example, with a 1024-pixel width and
                // 128 cells, blockW is 8 and halfW is 4, so x = 3 samples column 28. Its world x
                // is 4 + 3 * 4 = 16.
                int color_x = halfW + x * blockW;
                int color_y = halfH + y * blockH;

                int world_x = halfW + x * (blockW / 2);
                int world_y = halfH + y * (blockH / 2);

                Color c = texture.GetPixel(color_x, color_y);
                float threshold = 0.01f;
                // Each channel must lie within 0.01 of m_color.
                if (Mathf.Abs(m_color.r - c.r) <= threshold &&
                    Mathf.Abs(m_color.g - c.g) <= threshold &&
                    Mathf.Abs(m_color.b - c.b) <= threshold)
                {
                    Vector3 pos = new Vector3(world_x, -1, world_y);
                    // The integer overload excludes the upper bound, so any of the 32 prefabs, 0
                    // to 31, can be picked.
                    int random = Random.Range(0, prefabCount);
                    GameObject oneGO = prefabs[random];
                    GameObject go = Instantiate(oneGO, pos, Quaternion.identity) as GameObject;
                    go.name = cnt.ToString();

                    cnt++;
                }
            }
        }
    }
}
