// NGUI stand-in: a text widget; holds its text, font and wrap width and measures the text it prints.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
	// this project's font slots (UIManager keeps one font per slot); None keeps the label's own font
	public enum eFontRefType
	{
		None = -1,
		SmallFont = 0,
		MediumFont = 1,
		LargeFont = 2,
		MoneyFont = 3,
	}

	public string text = "";
	public UIFont font;
	public int lineWidth;				// wrap width in pixels, 0 for none
	public int lineHeight;
	public eFontRefType eRefType = eFontRefType.None;

	// the printed size in font units (the label's scale is its font size): x the widest line, y the line count
	public Vector2 relativeSize
	{
		get
		{
			if (string.IsNullOrEmpty(text)) return Vector2.zero;
			string strText = Regex.Replace(text, @"\[([0-9a-fA-F]{6}|-)\]", "");
			float fScale = transform.localScale.x;
			float fWrap = (lineWidth > 0 && fScale > 0f) ? lineWidth / fScale : 0f;
			float fWidth = 0f, fMax = 0f;
			int iLines = 1;
			foreach (char c in strText)
			{
				if (c == '\n') { iLines++; fWidth = 0f; continue; }
				// no glyphs here: a wide (CJK) character is one unit, any other half
				float fChar = c >= 0x1100 ? 1f : 0.5f;
				if (fWrap > 0f && fWidth > 0f && fWidth + fChar > fWrap) { iLines++; fWidth = 0f; }
				fWidth += fChar;
				fMax = Mathf.Max(fMax, fWidth);
			}
			return new Vector2(fMax, iLines);
		}
	}

	public override Vector2 LocalSize()
	{
		return relativeSize;
	}

	// the screens set the localised text themselves (DataManager); the label keeps no key to read it again by
	public void ReLocalizeString()
	{
	}
}
