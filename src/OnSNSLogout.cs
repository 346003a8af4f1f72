/// <summary>
/// Result of an SNS sign-out: true when signed out.
/// </summary>
public delegate void OnSNSLogout(bool bSuccess);
