/*
 * Base for every data table row. Load reads Key, ServiceGroup and ServiceType and decides whether
 * the row belongs to the running service. Subclasses call base.Load first, stop on any result
 * other than OK, and then read their own columns. Text columns go through Load_Trans_String, while
 * CheckData, DoAfterLoad and DoSubAfterLoad are hooks that return true by default.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcDataInfoBase
{
	public int _key;

	public fcE_SERVICE_TYPE _currentServiceType;
	public int _service_group;

	public string _name = string.Empty;
	public string _name_key = string.Empty;

	public fcDataInfoBase()
	{
	} 
	
	public virtual fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		// Key is read only while _key is still 0, so a key set before Load is kept.
		if ( _key == 0 && dataSheet.GetData( "Key", ref _key ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if( _key > System.Int32.MaxValue )
		{
			PrintError( "Key value is more than " + System.Int32.MaxValue );
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "ServiceGroup", ref _service_group ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		return _IsServiceTypeSkip( dataSheet );
	}

	/// <summary>
	/// A row whose type is ST_ALL loads in every build. A row that names another service, or whose
	/// type maps to Count, returns SKIP.
	/// </summary>
	public virtual fcE_DATA_LOAD_RESULT _IsServiceTypeSkip( fcDataSheet dataSheet )
	{
		string str_string = string.Empty;
		if( dataSheet.GetData( "ServiceType", ref str_string ) == false ) 
		{
			PrintError( "Not Found serviceType" );
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		_currentServiceType = fcDataType.GetServiceType( str_string );
		if( _currentServiceType == fcE_SERVICE_TYPE.Count )
		{
			return fcE_DATA_LOAD_RESULT.SKIP;
		}

		if( _currentServiceType != fcE_SERVICE_TYPE.ST_ALL && _currentServiceType != fcGameServiceType.SERVICE_TYPE )
		{
			return fcE_DATA_LOAD_RESULT.SKIP;
		}

		return fcE_DATA_LOAD_RESULT.OK;
	} 

	public virtual bool Load_Trans( fcDataSheet dataSheet , bool load_text = true )
	{
		return true; // default
	}

	/// <summary>
	/// With a null sheet, the passed-in key_name is used as is, and with load_text false,
	/// name_value is left untouched. An empty key returns true without a lookup, and a key with no
	/// text is reported and returns false.
	/// </summary>
	public virtual bool Load_Trans_String( fcDataSheet dataSheet , string name , ref string key_name , ref string name_value , bool load_text = true )
	{		
		if( dataSheet != null )
		{
			if( dataSheet.GetData<string>( name , ref key_name , true ) == false )
			{
				return false;
			}
		}

		if( load_text == true )
		{
			if( key_name == string.Empty )
			{
				return true;
			}

			name_value = fcSingleton<fcGameText>.Instance.GetText( key_name );
			
			if( name_value == string.Empty )
			{
				PrintError( "Can not find key string : " + key_name + " (field : " + name + ")" );
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// An empty value is an error only when check_empty is true; otherwise index_list is left
	/// unchanged. Any exception from GetSplitList is reported and returns false.
	/// </summary>
	public bool LoadGroupIndex( fcDataSheet dataSheet , string name , ref List<int> index_list , bool check_empty = true )
	{
		string value = string.Empty;

		if ( dataSheet.GetData( name, ref value ) == false)
		{
			return false;
		}

		if( value.Length <= 0 )
		{
			if( check_empty == true )
			{
				PrintError( "[" + name + "] value is error" );
				return false;
			}

			return true;
		}

		try
		{
			value.GetSplitList( ',' , ref index_list );
		}
		catch
		{
			PrintError( "[" + name + "] value is error" );
			return false;
		}

		return true;
	} 

	public virtual bool CheckData()
	{
		return true;
	}

	public virtual bool DoAfterLoad()
	{
		return true;
	}

	public virtual bool DoSubAfterLoad()
	{
		return true;
	}

	/// <summary>
	/// Returns false here, so return PrintError(...) fails the calling check.
	/// </summary>
	public virtual bool PrintError( string strError , bool print_name = true )
	{
		return false;
	}
}
