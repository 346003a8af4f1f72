/*
 * Keeps a fixed 50-slot list of item IDs and counts and sends all of it in one material sell
 * request when the Sell button is clicked. SetSellItems fills the list before Sell; the other
 * overrides just call UIBase.
 */
using UnityEngine;

public class ShopAutoSellItemsUI : UIBase
{
	private int[] m_iTIDs    = new int[50];
	private int[] m_iCounts = new int[50];

	public ShopAutoSellItemsUI()
	{
	}
	
	protected override string GetClassName()
	{
		return ToString();
	}

	public override void Create()
	{
		base.Create();
	}
	
	public override void Release()
	{
		base.Release();
	}
	
	public override bool CloseUI()
	{
		return base.CloseUI();
	}
	
	public override void OnClick(GameObject gs)
	{
		switch (gs.name)
		{
			case "Sell":
			{
				JCNetworkManager.Instance.SendMaterialSellReq(new JCCallbackFunc(OnSell_JCCallbackFunc), m_iTIDs, m_iCounts);
				break;
			}
		}			
		base.OnClick (gs);
	}
	
	void OnSell_JCCallbackFunc(short sError)
	{
		if (sError != 0)
		{
			return;
		}
	}
	
	public override bool Update()
	{
		return base.Update();
	}

	/// <summary>
	/// Replaces both arrays with fresh zeroed ones and copies at most 50 pairs. For example, 3
	/// inputs fill slots 0 to 2 and leave slots 3 to 49 at zero.
	/// </summary>
	public void SetSellItems(int[] iTIDs, int[] iCounts)
	{
		m_iTIDs    = new int[50];
		m_iCounts = new int[50];

		for (int i = 0; i < iTIDs.Length && i < m_iTIDs.Length; ++i)
		{
			m_iTIDs[i]    = iTIDs[i];
			m_iCounts[i] = iCounts[i];
		}
	}
}
