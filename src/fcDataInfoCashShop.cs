/*
 * Holds one cash shop product row on top of the shared shop fields. Load marks the product type as
 * Carat and reads activity, purchase limits, daily rewards, price and the per-platform product
 * ids. Load_Trans fills three texts, and GetShop_Category maps the cash product type to a shop
 * category. CheckData keeps the key at or below 32767.
 */
using UnityEngine;

public class fcDataInfoCashShop : fcDataInfoShopBase
{	
	public bool		_active;	//테스트중 스위치 껏다켰다	
	public fcE_CashShowType _cashShoType;  //캐쉬샵 아이템 노출형태 (패키지 꾸러미별로 있냐 한세트형)
	public int		_carat_count;
	public fcE_CashProductType	_cashProductType;//캐쉬샵 구매형태(단일,성장,소보,손익분기,기간제,스킬)
	public int		_unlockLevel;
	public int		_buycount;
	public int		_buyterm;

	public int		_dailyRewardCount;
	public int		_dailyRewardGroupKey;
	
	public bool		_premium;
	public int		_price;

	/// <summary>
	/// Store product id strings, taken from the Android and Ios columns.
	/// </summary>
	public string	_android_product = string.Empty;
	public string	_ios_product = string.Empty;
	
	public string	_cashshopDesc_key = string.Empty;
	public string	_cashshopDesc = string.Empty;
	public fcDataInfoCashShop()
	{
		
	}
	
	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{		
		fcE_DATA_LOAD_RESULT data_load_result = base.Load( dataSheet );
		if( data_load_result != fcE_DATA_LOAD_RESULT.OK )
		{
			return data_load_result;
		}
		
		// Set right after the base load and before any column is read, so a row that fails later
		// still carries Carat.
		_product_type = ProductType.Carat;
		
		string str_string = string.Empty;
		
		if ( dataSheet.GetData( "Active", ref _active ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "Android", ref _android_product ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "Ios", ref _ios_product ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "CaratCount",ref _carat_count ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "CashProductType", ref str_string ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		// This value alone decides the category that GetShop_Category returns.
		_cashProductType = fcDataType.GetCashProductType( str_string );
		
		if ( dataSheet.GetData( "UnlockLevel", ref _unlockLevel ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "BuyCount", ref _buycount ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "BuyTerm", ref _buyterm ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "DailyRewardCount", ref _dailyRewardCount ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "DailyRewardGroupKey", ref _dailyRewardGroupKey ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "Premium", ref _premium ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "Price", ref _price ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		// ShowType is read last and fills _cashShoType.
		if ( dataSheet.GetData( "ShowType", ref str_string ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_cashShoType = fcDataType.GetCashShowType(str_string);


		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	/// <summary>
	/// The three results are ignored, so this returns true even when a text is missing.
	/// </summary>
	public override bool Load_Trans( fcDataSheet dataSheet , bool load_text = true )
	{
		Load_Trans_String( dataSheet , "ProductName" , ref _product_name_key , ref _product_name , load_text);
		Load_Trans_String( dataSheet , "SimpleDesc" , ref _simple_desc_key , ref _simple_desc , load_text);
		Load_Trans_String( dataSheet , "Description" , ref _cashshopDesc_key , ref _cashshopDesc , load_text);
		
		return true;
	}

	/// <summary>
	/// Basic maps to Cash; Account_Pension, Account_Growth, Term_Pension and Term map to Package;
	/// Costume maps to Costume. Any other type falls through to Count.
	/// </summary>
	public override Shop_Category GetShop_Category ()
	{
		switch( _cashProductType )
		{
		case fcE_CashProductType.Basic : 					
			return Shop_Category.Cash;

		case fcE_CashProductType.Account_Pension : 
		case fcE_CashProductType.Account_Growth : 
		case fcE_CashProductType.Term_Pension : 
		case fcE_CashProductType.Term : 
			return Shop_Category.Package;
			
		case fcE_CashProductType.Costume :
			return Shop_Category.Costume;
		}		
		
		return Shop_Category.Count;
	}

	public override bool CheckData ()
	{
		// 32767 is the largest value a signed 16-bit integer holds, so keys of 32768 and up fail.
		if (_key > 32767)
		{
			return PrintError("cashShop key maxvalue over!!! ");
		}
	
		return true;
	}
}
