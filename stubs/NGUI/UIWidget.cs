// Small working replacement for NGUI's UIWidget: the base of labels, sprites and textures, keeping colour, alpha, size and depth (nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	/// <summary>
	/// The alpha channel of color.
	/// </summary>
	public float alpha
	{
		get { return color.a; }
		set
		{
			Color c = color;
			c.a = value;
			color = c;
		}
	}
}
