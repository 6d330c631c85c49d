using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;


public abstract class fcPurchaseBase
{
	protected fcPurchaseBase( )
	{
	}

	public virtual void Init( )
	{
	}

	public virtual void Enable( )
	{
	}

	public virtual void Disable( )
	{
	}

	public virtual void CheckPurchase( fcE_Billing_CheckType check_type )
	{
	}

	public virtual void Update( )
	{
	}

	public virtual void Consume( fcDataInfoCashShop buy_item )
	{
	}

	public abstract void RequestBuy( fcDataInfoCashShop buy_item, int pay_load );
	
	public abstract bool IsBilling( );

	// 스토어에 설정된 가격
	public abstract string GetPrice( fcDataInfoCashShop buy_item );
}


// android 인보이스 정보
public class fcPurchaseAndroid : fcPurchaseBase
{
	// 가격 정보
	private class fcPurchaseData
	{
		public fcPurchaseData( string currency, long micro_price, string display_price )
		{
			_currency = currency;
			_micro_price = micro_price;
			_display_price = display_price;

			double temp = (double)micro_price;
			temp *= 1.0f / 1000000.0f;
			_single_price = (float)temp;
		}

		public string _currency = string.Empty;
		public long	_micro_price;
		public float _single_price;
		public string _display_price = string.Empty;
	}


	// 구글 통신 시작했는지
	private bool _is_billing = false;

	// 가격 저장
	private Dictionary<int, fcPurchaseData> _price_container = new Dictionary<int, fcPurchaseData>( );

	// 마지막 체크 시간
	private float _fLastCheckTime;

	// 체크 타입
	private fcE_Billing_CheckType _check_type;

	public fcPurchaseAndroid( )
	{
	}

	public override void Init( )
	{
		Prime31.GoogleIAB.init( "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY" );
	}
	
	public override void RequestBuy( fcDataInfoCashShop buy_item, int pay_load )
	{
		Prime31.GoogleIAB.purchaseProduct( buy_item._android_product, pay_load.ToString( ) );
	}

	public override void Enable( )
	{
		Prime31.GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		Prime31.GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		Prime31.GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		Prime31.GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		Prime31.GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		Prime31.GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		Prime31.GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		Prime31.GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	public override void Disable( )
	{
		Prime31.GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		Prime31.GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		Prime31.GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		Prime31.GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		Prime31.GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		Prime31.GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		Prime31.GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		Prime31.GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	public override bool IsBilling( )
	{
		return (_price_container.Count > 0);
	}

	public override void CheckPurchase( fcE_Billing_CheckType check_type )
	{
		if( check_type == fcE_Billing_CheckType.Click_Cash )
		{
			if( (Time.realtimeSinceStartup - _fLastCheckTime) < 3.0f )
			{
				if( fcUI_WaitingMessageManager.instance != null )
				{
					fcUI_WaitingMessageManager.instance.Close( );
				}

				return;
			}

			_fLastCheckTime = Time.realtimeSinceStartup;
			_check_type = check_type;

			_CheckPurchase( );
		}
		else if( check_type == fcE_Billing_CheckType.Login_Game )
		{
			_check_type = fcE_Billing_CheckType.None;

			_CheckPurchase( );
		}
	}

	public override void Consume( fcDataInfoCashShop buy_item )
	{
		Prime31.GoogleIAB.consumeProduct( buy_item._android_product );
	}

	private void billingSupportedEvent( )
	{
		_is_billing = true;

		_CheckPurchase( );
	}

	private void billingNotSupportedEvent( string error )
	{
	}

	// 완료
	private void queryInventorySucceededEvent( List<Prime31.GooglePurchase> purchases, List<Prime31.GoogleSkuInfo> skus )
	{
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		if( fcUI_WaitingMessageManager.instance != null )
		{
			fcUI_WaitingMessageManager.instance.Close( );
		}

		if( skus.Count > 0 && _price_container.Count == 0 )
		{
			// 현재 DB에 상점상품 정보 모두 검색
			Dictionary<int, fcDataInfoBase> infos = fcSingleton<fcDataManager>.Instance._data_list[ (int)fcE_DATAINFO_TYPE.CashShop ];

			foreach( fcDataInfoBase buy_item in infos.Values )
			{
				fcDataInfoCashShop buy_item_cash = buy_item as fcDataInfoCashShop;
				if( buy_item_cash == null ) continue;

				if( !buy_item_cash._active ) continue;
				if( _price_container.ContainsKey( buy_item_cash._key ) ) continue;

				// Google 상품 정보 검색
				foreach( Prime31.GoogleSkuInfo sku_info in skus )
				{
					if( sku_info.productId == buy_item_cash._android_product )
					{
						_price_container.Add( buy_item_cash._key, new fcPurchaseData( sku_info.priceCurrencyCode, sku_info.priceAmountMicros, sku_info.price ) );
						break;
					}
				}
			}
		}

		int response_count = 0;

		if( purchases.Count > 0 )
		{
			foreach( Prime31.GooglePurchase buy in purchases )
			{
				if( buy.purchaseState != Prime31.GooglePurchase.GooglePurchaseState.Purchased )
				{
					Prime31.GoogleIAB.consumeProduct( buy.productId );
					continue;
				}

				// 체크하기 때문에 결제 프로세스를 다시 진행시키지 않도록
				purchaseSucceededEvent( buy );
				++response_count;
			}
		}

		if( response_count == 0 )
		{
			// 단순 클릭에 의한 체크
			if( _check_type == fcE_Billing_CheckType.Click_Cash )
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText( "UI_GameOption_CheckPurchase_Empty", fcE_MESSAGEBOX_TYPE.OK, null );
			}
		}
	}
	
	// 실패
	private void queryInventoryFailedEvent( string error )
	{
	}

	// 오버라이드 x
	private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
	}

	// 성공
	private void purchaseSucceededEvent( Prime31.GooglePurchase purchase )
	{
		if( fcUI_WaitingMessageManager.instance != null )
		{
			fcUI_WaitingMessageManager.instance.Close( );
		}

		if( fcSingleton<fcNetManager>.Instance.IsConnected( ) == false ) return;

		int key = 0;

		{
			// cash item index 검색
			{
				// 현재 DB에 상점상품 정보 모두 검색
				Dictionary<int, fcDataInfoBase> infos = fcSingleton<fcDataManager>.Instance._data_list[ (int)fcE_DATAINFO_TYPE.CashShop ];

				foreach( fcDataInfoBase buy_item in infos.Values )
				{
					fcDataInfoCashShop buy_item_cash = buy_item as fcDataInfoCashShop;
					if( buy_item_cash == null ) continue;

					if( buy_item_cash._android_product == purchase.productId )
					{
						key = buy_item_cash._key;
						break;
					}
				}
			}
			
			if( key == 0 )
			{
				return;
			}
		}

		fcPurchaseData price_data = null;
		if( _price_container.TryGetValue( key, out price_data ) )
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.ConsumeCashShopReq( key, purchase.purchaseToken, int.Parse( purchase.developerPayload ), price_data._currency, price_data._single_price, (purchase.orderId != null) ? purchase.orderId : string.Empty );
		}
	}

	// 실패
	private void purchaseFailedEvent( string error, int response )
	{
		if( fcUI_WaitingMessageManager.instance != null )
		{
			fcUI_WaitingMessageManager.instance.Close( );
		}
	}

	// 오버라이드 x
	private void consumePurchaseSucceededEvent( Prime31.GooglePurchase purchase )
	{
	}

	// 오버라이드 x
	private void consumePurchaseFailedEvent( string error )
	{
	}

	// 결제 체크
	private void _CheckPurchase( )
	{
		// 아직 구글 통신 안됐으면 무시
		if( !_is_billing ) return;

		// 체크를 위한 제품 리스트
		string check_product = string.Empty;

		// 현재 DB에 상점상품 정보 모두 검색
		Dictionary<int, fcDataInfoBase> infos = fcSingleton<fcDataManager>.Instance._data_list[ (int)fcE_DATAINFO_TYPE.CashShop ];

		foreach( fcDataInfoBase buy_item in infos.Values )
		{
			fcDataInfoCashShop buy_item_cash = buy_item as fcDataInfoCashShop;
			if( buy_item_cash == null ) continue;

			if( !buy_item_cash._active ) continue;
			if( buy_item_cash._android_product.Length == 0 ) continue;
			
			if( check_product.Length > 0 )
			{
				check_product += ",";
			}

			check_product += buy_item_cash._android_product;
		}


		// 인벤토리 체크
		string[] skus = check_product.Split( new char []{ ',' } );
		Prime31.GoogleIAB.queryInventory( skus );
	}

	public override string GetPrice( fcDataInfoCashShop buy_item )
	{
		fcPurchaseData price_data = null;
		if( _price_container.TryGetValue( buy_item._key, out price_data ) )
		{
			return price_data._display_price;
		}
				
		return string.Empty;
	}
}

public class fcPurchaseManager : fcSingleton<fcPurchaseManager>
{
	// 구매 엔진
	private fcPurchaseBase _purchase;

	public fcPurchaseManager( )
	{
	}

	public void Init( )
	{
		if( _purchase != null ) return;

		#if !UNITY_EDITOR && UNITY_ANDROID
		{
			_purchase = new fcPurchaseAndroid( );
		}
		#endif

		if( _purchase == null ) return;

		// 등록
		_purchase.Enable( );

		// 초기화 시작
		_purchase.Init( );
	}

	// 구매 요청
	public void RequestBuy( int item_key, int pay_load )
	{
		if( _purchase == null ) return;

		// 데이터 매니저로부터 연결된 인덱스를 전송할 것
		fcDataInfoCashShop data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>( item_key, fcE_DATAINFO_TYPE.CashShop );
		if( data == null ) return;

		fcSingleton<fcNetManager>.Instance.ResetCheckSendTime( );
		_purchase.RequestBuy( data, pay_load );
	}

	public void Enable( )
	{
		if( _purchase == null ) return;
		_purchase.Enable( );
	}

	public void Disable( )
	{
		if( _purchase == null ) return;
		_purchase.Disable( );
	}

	public bool IsBilling( )
	{
		if( _purchase == null ) return false;
		return _purchase.IsBilling( );
	}

	public void CheckPurchase( fcE_Billing_CheckType check_type )
	{
		if( _purchase == null ) return;
		_purchase.CheckPurchase( check_type );
	}

	public void Update( )
	{
		if( _purchase == null ) return;
		_purchase.Update( );
	}

	public void Consume( int item_key )
	{
		if( _purchase == null ) return;

		// 데이터 매니저로부터 연결된 인덱스를 전송할 것
		fcDataInfoCashShop data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>( item_key, fcE_DATAINFO_TYPE.CashShop );
		if( data == null ) return;

		_purchase.Consume( data );
	}

	// Store에 설정된 가격
	public string GetPrice( fcDataInfoCashShop shop_info )
	{
		if( shop_info == null ) return string.Empty;
		if( _purchase == null ) return string.Empty;

		return _purchase.GetPrice( shop_info );
	}
}
