/// <summary>
/// Sign-in facade over the platform accounts (Google, Facebook, Twitter, Game Center) and the kind
/// of sign-in in use. The desktop player has no platform account: every sign-in answers "not signed
/// in", and the guest path is the one that runs.
/// </summary>
public static class SNS
{
	/// <summary>
	/// One platform account.
	/// </summary>
	public class Account
	{
		// Set when the platform asks for the achievements to be reported again.
		public bool m_bReflush = false;

		public void Login(bool bLoginPopup, OnSNSLogin pCallback)
		{
			if (pCallback != null)
				pCallback(false);
		}

		public void Logout(OnSNSLogout pCallback)
		{
			if (pCallback != null)
				pCallback(true);
		}

		public bool IsLogin()
		{
			return false;
		}

		public string GetAccessToken()
		{
			return string.Empty;
		}

		public string GetAccessTokenSecret()
		{
			return string.Empty;
		}

		public string GetPlayerID()
		{
			return string.Empty;
		}

		public string GetSalt()
		{
			return string.Empty;
		}

		public string GetSignature()
		{
			return string.Empty;
		}

		public ulong GetTimeStamp()
		{
			return 0;
		}

		// Achievements and leaderboards reach the platform only while signed in, which never happens
		// here.
		public void AddAchievementData(int iTotalValue, AchievementData pAchievement)
		{
		}

		public void UnllockAchievements(AchievementData pAchievement)
		{
		}

		public void ShowAchievements()
		{
		}

		public void ShowLeaderboard()
		{
		}
	}

	private static EServiceType m_eLoginType = EServiceType.EServiceType_Guest;
	private static Account m_pGoogle = new Account();
	private static Account m_pFacebook = new Account();
	private static Account m_pTwitter = new Account();
	private static Account m_pGameCenter = new Account();

	public static EServiceType GetLoginType()
	{
		return m_eLoginType;
	}

	public static void SetLoginType(EServiceType eType)
	{
		m_eLoginType = eType;
	}

	public static Account Google()
	{
		return m_pGoogle;
	}

	public static Account Facebook()
	{
		return m_pFacebook;
	}

	public static Account Twitter()
	{
		return m_pTwitter;
	}

	public static Account GameCenter()
	{
		return m_pGameCenter;
	}
}
