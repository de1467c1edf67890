/*
 * Plain holders for placement data: a tile type, a name, a position and a rotation, set together
 * by Init. KTileData keeps the same tile fields as a component that can sit on a GameObject.
 */
using UnityEngine;

public class KTile
{
    public eTILE_TYPE	m_type;
    public string		m_tileName;
    public Vector3		m_pos;
    public Vector3		m_rot;

    public KTile()
    {
    }

    public void Init(eTILE_TYPE type, string name, Vector3 pos, Vector3 rot)
    {
        m_type = type;
        m_tileName = name;
        m_pos = pos;
        m_rot = rot;
    }
};

public class KTileData : MonoBehaviour
{
    public eTILE_TYPE	m_type;
    public string		m_tileName;
    public Vector3		m_pos;
    public Vector3		m_rot;

    public void Init(eTILE_TYPE type, string name, Vector3 pos, Vector3 rot)
    {
        m_type = type;
        m_tileName = name;
        m_pos = pos;
        m_rot = rot;
    }
};

public class KMapObjectData
{
    public string		m_fileName;
    public string		m_shaderName;
    public Vector3		m_pos;
    public Vector3		m_rot;

    public KMapObjectData()
    {
    }

    /// <summary>
    /// Sets the file name, shader name, position and rotation in one call, since the constructor
    /// leaves them unset.
    /// </summary>
    public void Init(string name, string shaderName, Vector3 pos, Vector3 rot)
    {
        m_fileName = name;
        m_shaderName = shaderName;
        m_pos = pos;
        m_rot = rot;
    }
};
