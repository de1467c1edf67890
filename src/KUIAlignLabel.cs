/*
 * Places this object just to the right of a label's printed text, on the same row.
 */
using UnityEngine;

public class KUIAlignLabel : MonoBehaviour
{
    public UILabel m_parent = null;
    public float m_offset = 2.0f;

    void Start()
    {
        // Read once at Start, so later text changes do not move it; a parent at x 10 with width 40
        // and offset 2 puts this object at x 52.
        float width = m_parent.printedSize.x;
        float x = m_parent.transform.localPosition.x;

        x += width + m_offset;
        base.transform.localPosition = new Vector3(x, m_parent.transform.localPosition.y, m_parent.transform.localPosition.z);
    }
}
