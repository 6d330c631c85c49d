/*
 * Holds a table as named columns, each mapping an integer row key to a boxed value. Callers add
 * columns, call Begin, then loop on Next. Each Next makes one row key current, and GetData reads
 * that row from any named column.
 */
using System;
using System.Collections.Generic;

public class fcDataElement
{
	public int m_Key;
	public object m_Data = new object();
}// end fcDataElement

public class fcDataColum
{
	public fcE_DATA_TYPE m_DataType;
	public string m_strName;
	/// <summary>
	/// Keyed by row key. AddData keeps the first element for a key and silently drops any later
	/// element with the same key.
	/// </summary>
	public Dictionary<int, fcDataElement> m_DataList = new Dictionary<int, fcDataElement>();

	public fcDataElement GetData( int key )
	{
		fcDataElement element;
		if( m_DataList.TryGetValue( key, out element ) )
			return element;
		else
			return null;
	}

	public void AddData( fcDataElement data )
	{
		if( null == GetData( data.m_Key ) )
		{
			m_DataList.Add( data.m_Key, data );
		}
	}
}// end fcDataColum

public class fcDataSheet
{
	public string m_strName;
	int _iDataCount;

	int _iDataKey;
	/// <summary>
	/// Write-only; lets a caller select a row directly instead of stepping with Next.
	/// </summary>
	public int p_iDataKey 
	{
		set{ _iDataKey = value;}
	}

	Dictionary< string, fcDataColum > m_ColumList = new Dictionary<string, fcDataColum>();
	
	int _iDataIndex = -1;
	List<int> _key_list = new List<int>();
	
	/// <summary>
	/// Row keys and the row count come only from whichever column the dictionary enumerates first,
	/// so rows absent from that column are never visited. With no columns, the previous count is
	/// kept.
	/// </summary>
	public void Begin()
	{
		_key_list.Clear();
		foreach( fcDataColum colum in m_ColumList.Values )
		{
			foreach( fcDataElement data in colum.m_DataList.Values )
			{
				_key_list.Add( data.m_Key );
			}
			_iDataCount = colum.m_DataList.Count;
			break;
		}
		_iDataIndex = 0;
	}

	public bool Next()
	{
		if( _iDataIndex >= _iDataCount )
			return false;
		_iDataKey = _key_list[_iDataIndex++];
		return true;
	}
	
	public fcDataColum GetColum( string colum_name )
	{
		fcDataColum dataColum;
		if( m_ColumList.TryGetValue( colum_name, out dataColum ) )
			return dataColum;
		else
			return null;
	}
	
	public void AddColum( fcDataColum colum )
	{
		if( null == GetColum( colum.m_strName ) )
		{
			m_ColumList.Add( colum.m_strName, colum );
		}
	}
	
	/// <summary>
	/// Returns false in three cases: the column is missing, its translated-string type does not
	/// match bTrans, or the value is not exactly of type T. The cast unboxes, so a boxed int read
	/// as float throws and is reported as false.
	/// </summary>
	public bool GetData<T>( string strName, ref T dataValue, bool bTrans = false )
	{
		fcDataColum colum = GetColum( strName);
		if( null == colum )
			return false;

		// 다국어 데이터는 일단 건너 뜀
		if( bTrans )
		{
			if( colum.m_DataType != fcE_DATA_TYPE.STRINGTRANS )
				return false;
		}
		else
		{
			if( colum.m_DataType == fcE_DATA_TYPE.STRINGTRANS )
				return false;
		}
		fcDataElement element = colum.GetData( _iDataKey );
		if( null == element )
		{
			// 다국어 데이터 추가되면서 예외 처리 0
			if( true == bTrans )
			{
				// A translated column with no entry for this row yields an empty string and counts
				// as success.
				object temp_null = string.Empty;
				dataValue = (T)temp_null;
				return true;
			}			
			return false;
		}
		object dataData = element.m_Data;
		try
		{
			dataValue = (T)dataData;
		}
		catch( Exception )
		{
			return false;
		}
		return true;
	}// end GetData()
}// end fcDataSheet
