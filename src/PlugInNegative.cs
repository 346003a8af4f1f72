/*
 * Wraps a native Android helper object for a Unity game. The first instance of this component
 * survives scene loads, becomes the shared instance, and on Android looks up the helper and the
 * current activity once in Awake. Each public method forwards a call to that helper, usually
 * passing the activity, and returns a fixed default when not running on Android. The wrappers read
 * the static handles that Awake fills, so Awake must have run first. Logging goes through
 * Debug_Log, which stays silent unless the static flag is set.
 */
using UnityEngine;
using System;
using System.Net.Sockets;


public class PlugInNegative : MonoBehaviour
{
	/// <summary>
	/// Counts every Awake of this component, so only the first one is kept across scene loads.
	/// </summary>
	protected static int m_iCreateCount = 0;
	static PlugInNegative _instance;

	static AndroidJavaObject mAndroidManager = null;
	static AndroidJavaObject mCurrentActivity = null;

	/// <summary>
	/// Per-instance flag that lets ScreenBrightLow and ScreenBrightDefault each act only once until
	/// the other one is called.
	/// </summary>
	bool m_bBrightSet = false;
	/// <summary>
	/// Off by default; it also decides in Awake whether the native helper is told to log.
	/// </summary>
	static bool m_bLog = false;

	static public void Debug_Log(string tag)
	{
		if (!m_bLog)
			return;
		Debug.Log(tag);
	}

    public static PlugInNegative getInstance()
    {
        return _instance;
    }


	void Awake()
	{
		// The first instance is kept across scene loads and any later one is destroyed. Destroy
		// takes effect later, so the rest of Awake still runs for that later copy.
		if(m_iCreateCount == 0)
		{
			GameObject.DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}

		++m_iCreateCount;

		// A later copy returns here, so the shared instance and the native handles stay bound to
		// the first one.
		if (_instance != null)
					
			return;
		_instance = this;

		// Off Android the native handles stay null; every wrapper checks the platform before it
		// touches them.
		if(Application.platform != RuntimePlatform.Android) return;

		Debug_Log("AndroidManager Awake()");
		using(AndroidJavaClass jc = new AndroidJavaClass("com.lanrozo.gameservice.Gameservice"))
		{
			mAndroidManager = jc.CallStatic<AndroidJavaObject>("getInstance");
			if(mAndroidManager != null)
			{
				Debug_Log("AndroidManager, Awake(), mAndroidManager != null");
				if(m_bLog)
					mAndroidManager.Call("SetLog", true);
			}
			else
				Debug_Log("AndroidManager, Awake(), mAndroidManager == null");
		}

		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			mCurrentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			if(mCurrentActivity != null)
			{
				Debug_Log("AndroidManager, Awake(), mCurrentActivity != null");
            }
            else
			{
				Debug_Log("AndroidManager, Awake(), mCurrentActivity == null");
			}
		}
	}
   

    public string GetBundleVersion()
    {
	
	string result = "1.1.1";
	// Off Android this fixed string is returned instead of a native lookup.
	if(Application.platform != RuntimePlatform.Android) return result;

	Debug_Log("AndroidManager, GetBundleVersion(), Call_S");
	result = mAndroidManager.Call<string>("GetBundleVersion", mCurrentActivity);
	Debug_Log("AndroidManager, GetBundleVersion(), Call_E " + result);

	return result;
    }
    
	public int GetVersionCode()
    {
	int result = 0;
	if(Application.platform != RuntimePlatform.Android) return result;

	Debug_Log("AndroidManager, GetVersionCode(), Call_S");
	result = mAndroidManager.Call<int>("GetVersionCode", mCurrentActivity);
	Debug_Log("AndroidManager, GetVersionCode(), Call_E " + result);

	return result;
    }

    public int GetAndroidVersion()
    {
        int result = 0;
        if (Application.platform != RuntimePlatform.Android) return 0;

        Debug_Log("AndroidManager, GetAndroidVersion(), Call_S");
        result = mAndroidManager.Call<int>("GetAndroidVersion");
        Debug_Log("AndroidManager, GetAndroidVersion(), Call_E " + result);

        return result;
    }

	public string GetCounturyISO()
	{
		string result = string.Empty;
		if(Application.platform != RuntimePlatform.Android) return result;
        // Any exception from the native call is swallowed, which leaves the result empty.
        try
        {
            Debug_Log("AndroidManager, GetCounturyISO(), Call_S");
            result = mAndroidManager.Call<string>("GetCounturyISO", mCurrentActivity);
            Debug_Log("AndroidManager, GetCounturyISO(), Call_E " + result);
        }
        catch
        {
        }
		// A null or empty answer becomes an empty string; otherwise the value is lowercased, so
		// "KR" becomes "kr".
		if(String.IsNullOrEmpty(result)) return String.Empty;
		return result.ToLower();
	}

    public string GetLocaleCountry()
    {
		// Off Android the result is "kr"; on Android a null or empty answer gives an empty string
		// instead.
		string result = "kr";
		if(Application.platform != RuntimePlatform.Android) return "kr";

		Debug_Log("AndroidManager, GetLocaleCountry(), Call_S");
		result = mAndroidManager.Call<string>("GetLocaleCountry", mCurrentActivity);
		Debug_Log("AndroidManager, GetLocaleCountry(), Call_E " + result);
		if(String.IsNullOrEmpty(result)) return String.Empty;
		return result.ToLower();
    }
    public string GetLocaleLanguage()
    {
		string result = string.Empty;
		if(Application.platform != RuntimePlatform.Android) return string.Empty;
		Debug_Log("AndroidManager, GetLocaleCountry(), Call_S");
		result = mAndroidManager.Call<string>("GetLocaleLanguage", mCurrentActivity);
		Debug_Log("AndroidManager, GetLocaleCountry(), Call_E " + result);
		return result;
    }
	public string GetLocationCountryCode()
	{
		string result = string.Empty;
		if(Application.platform != RuntimePlatform.Android) return string.Empty;
		Debug_Log("AndroidManager, GetLocationCountryCode(), Call_S");
		result = mAndroidManager.Call<string>("GetLocationCountryCode", mCurrentActivity);
		Debug_Log("AndroidManager, GetLocationCountryCode(), Call_E " + result);
		return result;
	}
    
	public bool AddSkipBackupAttributeToDocuments()
    {
	return true;
    }

	public void CopyClipBoard(string copystring)
	{
		if(Application.platform != RuntimePlatform.Android) return;
		Debug_Log("AndroidManager, SetClipboard(), Call_S");
		mAndroidManager.Call("SetClipboard", mCurrentActivity, copystring);
		Debug_Log("AndroidManager, SetClipboard(), Call_E ");
	}
	public void ScreenBrightLow()
	{
		// The flag is set before the platform check, so it tracks state off Android too. A second
		// call with no ScreenBrightDefault in between does nothing.
		if(!m_bBrightSet)
		{
			m_bBrightSet = true;
			if(Application.platform != RuntimePlatform.Android) return;
			Debug_Log("AndroidManager, ScreenBrightLow(), Call_S");
			mAndroidManager.Call("ScreenBrightLow", mCurrentActivity);
			Debug_Log("AndroidManager, ScreenBrightLow(), Call_E ");
		}
	}
	public void ScreenBrightDefault()
	{
		// Only acts after ScreenBrightLow has set the flag; clearing it first lets the next
		// ScreenBrightLow call take effect again.
		if(m_bBrightSet)
		{
			m_bBrightSet = false;
			if(Application.platform != RuntimePlatform.Android) return;
			Debug_Log("AndroidManager, ScreenBrightDefault(), Call_S");
			mAndroidManager.Call("ScreenBrightDefault", mCurrentActivity);
			Debug_Log("AndroidManager, ScreenBrightDefault(), Call_E ");
		}
	}
	public void SetNaverCafeScheme(string sScheme)
	{
	}
}
