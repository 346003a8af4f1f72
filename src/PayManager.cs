/*
 * Runs one in-app or server purchase at a time. Pay stores the billing info and result callback,
 * then BillingCheck sends a reserve request to the server. On success, OnCheckItem either starts a
 * store purchase through UnityIAPManager on iPhone or Android, or sends a verify request whose
 * reply reaches OnBuyItem. m_pBillingInfo doubles as the busy flag, and Init clears all
 * per-purchase state. UnityIAPManagerInit must run before Pay or GetPriceVale, because both use
 * pUnityIAPManager.
 */
using UnityEngine;
using UnityEngine.Purchasing;

class PayManager
{
	/// <summary>
	/// Created eagerly, so Intance only builds a new one if this field has been set to null.
	/// </summary>
	private static PayManager m_Instance = new PayManager();

	private UnityIAPManager	pUnityIAPManager;

	public BillingInfo			m_pBillingInfo;		// current processing billing info
	public IAPTempData			m_pIAPItem;			// current processing temp data
	public PayResultCallBack	m_pResultCallback;	// pay result callback

	public PayManager()
	{	}

	public static PayManager Intance()
	{
		if( m_Instance == null )
		{
			m_Instance = new PayManager();
		}

		return m_Instance;
	}

	public void UnityIAPManagerInit()
	{
		pUnityIAPManager = new UnityIAPManager();

	}

	/// <summary>
	/// True only while a purchase is in progress and no UI named "PopupUI" is open.
	/// </summary>
	public bool GetPayProcess()
	{
		if( m_pBillingInfo == null )
			return false;

		UIBase pUIObj = UIManager.Instance().GetUI( "PopupUI" );
		if( pUIObj != null )
			return false;

		return true;
	}

	public void Pay( BillingInfo pInfo,  PayResultCallBack pCallback )
	{
		if( pInfo == null || string.IsNullOrEmpty( pInfo.m_ProductID ) )
			return;

		// While a purchase is in progress, a new call is dropped and its callback is never
		// invoked.
		if( m_pBillingInfo != null )
			return;

		UnityIAPManager pIAP = pUnityIAPManager;

		// A pending store item blocks a new purchase, except when the market ID is 2.
		if( pIAP.GetNowBuyIAPItem() != null && DataManager.Instance().m_MarketID != 2 )
			return;

		m_pBillingInfo = pInfo;
		m_pResultCallback = pCallback;

		BillingProccess();
	}

	/// <summary>
	/// The default call reports failure by passing null to the callback. OnBuyItem's success path
	/// passes false so that the callback, already invoked with the billing info, is not called a
	/// second time.
	/// </summary>
	void Init( bool bCallbackNull = true ) 
	{
		if( bCallbackNull && m_pResultCallback != null )
			m_pResultCallback( null );
			
		m_pIAPItem = null;
		
		m_pBillingInfo = null;
		m_pResultCallback = null;
	}

	void BillingProccess()
	{
		if( m_pBillingInfo.m_PriceItemID == 2281 )
		{
			BillingCheck();
		}
		else
		{
			BillingCheck();
		}
	}

	// Guest
	void GuestPurchaseFunc( bool bOk )
	{
		if( bOk )
		{
			JCNetworkManager.Instance.m_bConvertMember = false;

			BillingCheck();
		}
	}

	void OnGuestPurchaseUI( UIBase pUI, int iSel )
	{
		PopupUI pPopUI = pUI as PopupUI;
		if( pPopUI == null )
		{
			// If the UI is not a PopupUI, the purchase is abandoned through Init.
			Init();
			return;
		}

		pPopUI.SetGuestLeadPurchase();
	}

	/// <summary>
	/// Returns "NonDsData" when the ID has no billing info or product ID, "000" when the store has
	/// no product, and otherwise the store's localized price string.
	/// </summary>
	public string GetPriceVale( int TID )
	{
		BillingInfo pInfo = DataManager.Instance().GetBillingInfo( TID );
		if( pInfo == null || string.IsNullOrEmpty( pInfo.m_ProductID ) )
			return "NonDsData";

		Product pProduct = pUnityIAPManager.GetItem( TID );
		if( pProduct == null )
		{
			DataManager.Log(string.Format("pProduct == null : TID({0}), ProductID({1})", pInfo.m_TID, pInfo.m_ProductID));	
		}

		return ( pProduct == null ) ? ("000") : pProduct.metadata.localizedPriceString;
	}

	// 금액이랑 통화랑 결제 가능한 상태 확인만 하는 것
	void BillingCheck()
	{
		// These defaults are sent unchanged for market 2 and for any price item other than 2281.
		string szCurrency = string.Empty;
		string Amount = "0";

        if (DataManager.Instance().m_MarketID == 2)
        {
			if( m_pBillingInfo.m_PriceItemID == 2281 )
			{
				if( Amount == "000" )
				{
					Init();
					return;
				}
			}
        }
			
		else
		{
			// For price item 2281 outside market 2, a product missing from the store ends the
			// purchase before anything is sent.
			Product pProduct = pUnityIAPManager.GetItem( m_pBillingInfo.m_TID );
			if( m_pBillingInfo.m_PriceItemID == 2281 )
			{		
				if( pProduct != null )
				{
					szCurrency = pProduct.metadata.isoCurrencyCode;
					Amount = pProduct.metadata.localizedPrice.ToString();
				}
				else 
				{
					Init();
					return;
				}
			}
		}

		JCNetworkManager pNetwork = JCNetworkManager.Instance;
		pNetwork.SendBillingReserveReq( new JCCallbackFunc( OnCheckItem ), m_pBillingInfo.m_TID, szCurrency, Amount );
	}

	void OnCheckItem( short sError )
	{
		DataManager.Log("OnCheckItem() - " + sError);	

		// This also covers the state having been cleared while the request was outstanding.
		if( sError != 0 || m_pBillingInfo == null )
		{
			Init();
			return;
		}

		// IAP 과금이면 상품 유무확인 IAP 유무 확인
		if( m_pBillingInfo.m_PriceItemID == 2281 )
		{
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                // On mobile, no verify request is sent from here; a null item ends the purchase,
                // except on market 2, where the state is kept.
                m_pIAPItem = pUnityIAPManager.BuyInAppItem( m_pBillingInfo.m_TID );
                if( m_pIAPItem == null )
                {
                    if (DataManager.Instance().m_MarketID == 2)
                    {
                        return;
                    }
                    else 
                    {
                        Init();
                    }
                }
                return;
            }

			JCNetworkManager pNetwork = JCNetworkManager.Instance;
			pNetwork.SendBillingVerifyReq( new JCCallbackFunc( OnBuyItem ), m_pBillingInfo.m_TID.ToString( ) );
		}
		else
		{
			JCNetworkManager pNetwork = JCNetworkManager.Instance;
			pNetwork.SendBillingVerifyReq( new JCCallbackFunc( OnBuyItem ), m_pBillingInfo.m_TID.ToString( ) );
		}
	}
	
	// 영수증 확인 요청 후 결제 실패 즉 영수증관련 문제 이외 에 것들 결제 성공하면 OnBuyConfirm( ) 에서 처리함..
	public void OnBuyItem( short sError )
	{
		// The pending store purchase is confirmed whatever the server result, before the callback
		// runs.
		pUnityIAPManager.ConfirmPendingPurchase();

		if( sError == 0 )
		{
			if( m_pResultCallback != null )
				m_pResultCallback( m_pBillingInfo );
		
			Init( false );
		}
		else
		{
			Init();
		}
	}
}
