// Small working replacement for NGUI's UISprite: a widget naming the atlas sprite it shows.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName;
}
