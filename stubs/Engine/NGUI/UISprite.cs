// NGUI stand-in: an atlas sprite; holds the name of the sprite it shows (no atlas art here, so no sizes).
using UnityEngine;

public class UISprite : UIBasicSprite
{
	public string spriteName;
	public bool bMakePixelPerfect;		// this project's flag: the sprite keeps to whole pixels as its picture changes
	public Vector4 border;				// the atlas sprite's border: none without an atlas
}
