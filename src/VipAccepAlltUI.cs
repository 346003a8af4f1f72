

/// <summary>
/// Adds no members; behaves exactly as its AcceptAllUI base class.
/// </summary>
public class VipAccepAlltUI : AcceptAllUI
{

}
