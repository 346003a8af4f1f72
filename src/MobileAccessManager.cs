using System;
using UnityEngine;
	
public class MobileAccessManager : MonoBehaviour
{
	
	protected AndroidJavaObject m_AnActivity;
	
	// 유니티 싱글톤 패턴방식
	private static MobileAccessManager m_Instance;
	
	public static MobileAccessManager Instance()
	{
		return m_Instance;
	}
	// 유니티 싱글톤 패턴방식
	
	private static int m_iCreateCount = 0;
	
	/// <summary>
	/// m_iCreateCount is shared by all instances, so only the first one takes the first branch and
	/// later ones are destroyed.
	/// </summary>
	private void Awake()
	{
		if( m_iCreateCount == 0)
		{
			m_iCreateCount++;
			DontDestroyOnLoad(this.gameObject);
			
			if( Application.platform == RuntimePlatform.Android )
			{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");	
				if( jc != null)
				{
					m_AnActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
				}
			}
		}
		else
		{
			Destroy(this.gameObject);
		}
		

		
	}
	
	/// <summary>
	/// The instance is published in Start, so Instance() returns null before the first Start runs.
	/// </summary>
	private void Start()
	{
		m_Instance = this;
		// 유니티 싱글톤 패턴방식
		
		
	}

	/// <summary>
	/// Calls into the Android activity; does nothing on other platforms or if the activity was not
	/// found.
	/// </summary>
	public void InitFaceBook(string AppID)
	{
		if( m_AnActivity != null)
		{
			m_AnActivity.Call("InitFacebook_U", new System.Object[]{AppID});
		}
	}
	
	public void LoinFaceBook()
	{
		if( m_AnActivity != null)
		{
			m_AnActivity.Call("Login_U");
		}	
	}
	
	
}
