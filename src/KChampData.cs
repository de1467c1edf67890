/// <summary>
/// UNIT_CHAMP row.
/// </summary>
public class KChampData
{
	public int m_index;
	public string m_name;
	public string m_fileName;	// model/{0}
	public float m_size;
	/// <summary>
	/// Four base stats as raw integers; the class has no behaviour, so every field is filled and
	/// read from outside.
	/// </summary>
	public int m_str;
	public int m_vit;
	public int m_dex;
	public int m_int;
	public int m_weaponIndex;
	public int m_inventorySlotCount;
	public float m_walkSpeed;
	public float m_runSpeed;
	public float m_ATKspeed;
	public float m_ATKrange;
}
