// Small working replacement for NGUI's UITexture: a widget holding a texture and an optional material.
using UnityEngine;

public class UITexture : UIWidget
{
	Texture m_texture;
	Material m_material;

	/// <summary>
	/// The texture set on the widget, or else the material's texture.
	/// </summary>
	public Texture mainTexture
	{
		get
		{
			if (m_texture != null)
				return m_texture;
			if (m_material != null)
				return m_material.mainTexture;
			return null;
		}
		set { m_texture = value; }
	}

	public Material material
	{
		get { return m_material; }
		set { m_material = value; }
	}
}
