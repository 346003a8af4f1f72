/// <summary>
/// Holds a VIP level and a percentage value as public integer fields.
/// </summary>
public class PurchaseUI_OutData {
    public int iVipLv;
    public int iPer;
}
