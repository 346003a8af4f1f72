/// <summary>
/// Result of a purchase: the product bought, or null when the payment did not go through.
/// </summary>
public delegate void PayResultCallBack(BillingInfo pInfo);
