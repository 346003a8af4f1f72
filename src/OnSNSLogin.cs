/// <summary>
/// Result of an SNS sign-in: true when signed in.
/// </summary>
public delegate void OnSNSLogin(bool bSuccess);
