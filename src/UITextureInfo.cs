/*
 * Holds a UI Texture2D with its file, asset and piece names and a load-failure flag. IsLoad
 * reports whether a texture is held; ReleaseData drops the reference and clears the load flag.
 */
using UnityEngine;

public class UITextureInfo
{

    public Texture2D m_pUITex;
	protected bool m_bLoadUI;
    protected bool m_bLoadFail;
    protected string m_strFile = string.Empty;
    public string m_strAssetName;
    public string m_strPieceName;

	public UITextureInfo()
	{
	
	}
	public void SetTexFile( string strFile )
	{
		m_strFile = strFile;
	}

	public string GetFileName()
	{
		return m_strFile;
	}

	public void ReleaseData()
	{
		m_bLoadUI = false;
		if( m_pUITex != null )
		{
			m_pUITex = null;
		}
	}

	public bool IsLoad()
	{
        if (m_pUITex != null)
		{
			return true;
		}
		return false;
	}


	
	public Texture2D GetTex()
	{	
		return m_pUITex;	
	}		
	
	public void SetLoadFail()
	{
		m_bLoadFail = true;
	}

    public bool GetLoadFail()
    {
        return m_bLoadFail;
    }
}
