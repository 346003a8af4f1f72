// Plugin stand-in (in-game web view): there is no browser here; it holds the page address, margins and visibility it is given.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	public string m_strURL;
	public bool m_bVisible;
	public int m_iLeft, m_iTop, m_iRight, m_iBottom;

	public void Init(Callback cb, bool transparent, string ua, Callback err, Callback ld, bool enableWKWebView)
	{
	}

	public void LoadURL(string url)
	{
		m_strURL = url;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		m_iLeft = left;
		m_iTop = top;
		m_iRight = right;
		m_iBottom = bottom;
	}

	public void SetVisibility(bool v)
	{
		m_bVisible = v;
	}
}
