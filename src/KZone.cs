/*
 * Component holding a zone's ids, bounds, start and end points, gates and generation points. Init
 * creates only the gate list.
 */
using UnityEngine;
using System.Collections.Generic;

public class KZone : MonoBehaviour
{
    public int			m_ID;
    public int			m_index;
    public Rect			m_bound;
    public Vector3		m_start;
    public Vector3		m_end;
    public List<Vector3>	m_gates;
    public List<Vector3>	m_genPoints;

    public KSpotManager		m_sm;

    public void Init()
    {
        m_gates = new List<Vector3>();
    }
    
    void Update()
    {
    }
}
