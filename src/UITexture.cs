// NGUI stand-in (this project's version, so it lives beside UITextureInfo): a texture widget that shows a UITextureInfo once it is loaded.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Shader shader;
	public Material material;
	public UITextureInfo m_pCustomTex;
	public Color m_OriginColor = Color.white;	// the colour once the texture is in
	public Color m_Initcolor;					// the colour a fade starts from when m_bFirst is set
	public bool m_bFirst;
	bool m_bNotUpdateOriginColor;
	bool m_bFade;

	public void SetCustomTexture(UITextureInfo pTex)
	{
		m_pCustomTex = pTex;
		m_bFade = true;
		Refresh();
	}

	// true: m_OriginColor is put on once and not faded to, so others can drive the colour
	public void SetNotUpdateOriginColor(bool bNotUpdate)
	{
		m_bNotUpdateOriginColor = bNotUpdate;
	}

	// puts the loaded texture on and fades to m_OriginColor (from m_Initcolor when m_bFirst is set)
	public void Refresh()
	{
		if (m_pCustomTex == null || !m_pCustomTex.IsLoad()) return;
		mainTexture = m_pCustomTex.GetTex();
		if (m_bFirst)
		{
			m_bFirst = false;
			m_bFade = true;
			color = m_Initcolor;
			return;
		}
		if (!m_bFade) return;
		if (m_bNotUpdateOriginColor)
		{
			color = m_OriginColor;
			m_bFade = false;
			return;
		}
		float fStep = Time.deltaTime * 4f;
		color = new Color(Mathf.MoveTowards(color.r, m_OriginColor.r, fStep), Mathf.MoveTowards(color.g, m_OriginColor.g, fStep), Mathf.MoveTowards(color.b, m_OriginColor.b, fStep), Mathf.MoveTowards(color.a, m_OriginColor.a, fStep));
		m_bFade = color != m_OriginColor;
	}

	// a loaded texture turns its object on (a caller updates an inactive one by hand)
	public override void Update()
	{
		if (m_pCustomTex != null && m_pCustomTex.IsLoad() && !gameObject.activeSelf) gameObject.SetActive(true);
		Refresh();
	}
}
