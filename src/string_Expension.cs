/*
 * Extends string and StringBuilder with helpers to split tokens and numbers, trim at a null
 * terminator, and hash a string to a uint.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

/// <summary>
/// string 확장 클래스.
/// </summary>
public static class string_Expension
{
	/// <summary>
	/// Returns the iindex-th field, split on spaces or tabs outside double quotes, with the quotes
	/// dropped. Each separator character counts on its own, so two spaces make an empty field. For
	/// 'a "b c" d' and index 1, the result is "b c".
	/// </summary>
	public static string GetStrParam( this string strOrg, int iindex )
	{
		int iCnt = 0;
		bool bData = false;
		string strTemp = string.Empty;
		
		for ( int ii = 0; ii < strOrg.Length; ii++ )
		{
			if ( strOrg[ii] == '"' )
			{
				bData = bData == false ? true : false;
				continue;
			}
			
			if ( bData == false )
			{
				if ( strOrg[ii] == ' ' || strOrg[ii] == '\t')
				{
					iCnt++;
					continue;
				}
			}
			
			if ( iCnt <= iindex )
			{
				if ( iCnt == iindex )
					strTemp += strOrg[ii];
			}
			else
				break;
		}
		
		return strTemp;
	}
	
	public static void ConvertString ( ref string strString, char[] strParam )
	{
		string strTemp = new string( strParam );
		int iEnd = strTemp.IndexOf ( '\0' );
		// Keeps only the text before the first '\0', or all of it if there is none.
		strString = iEnd < 0 ? strTemp : strTemp.Substring( 0, iEnd );
	}
	
	/// <summary>
	/// Appends to the list instead of replacing it, and keeps only values above zero: "1,0,-2,3"
	/// adds 1 and 3. Non-numeric pieces throw.
	/// </summary>
	public static void GetSplitList( this string strString, char seperator, ref List<int> split_list )
	{
		string[] splits = strString.Split( new char[] { seperator } );
		
		foreach ( string _value in splits )
		{
			int iValue = Convert.ToInt32( _value );
			
			if ( iValue > 0 )
				split_list.Add( iValue );
		}
	}
	
	/// <summary>
	/// Keeps every value. Parsing uses the invariant culture and throws on non-numeric pieces.
	/// </summary>
	public static void GetSplitList( this string strString, char seperator, ref List<float> split_list )
	{
		string[] splits = strString.Split( new char[] { seperator } );
		
		foreach ( string _value in splits )
		{
			float iValue = Convert.ToSingle( _value, System.Globalization.CultureInfo.InvariantCulture );
			
			split_list.Add( iValue );
		}
	}
	
	/// <summary>
	/// Splits on the two-character separator tab-comma and strips any remaining tabs from each
	/// piece. "a\t,b\tc" adds "a" and "bc", and an empty string adds one empty entry.
	/// </summary>
	public static void ReadSubStringByTab( this string strString, ref List<string> strList  )
	{
		StringBuilder sb = new StringBuilder();
		
		int index = 0;
		do
		{
			index = strString.IndexOf("\t,");
			
			sb.Remove( 0, sb.Length );
			
			if ( index == -1 )
				sb.Append( strString );
			else
				sb.Append( strString.Substring( 0, index ) );

			sb.Replace( "\t", string.Empty );
			
			strList.Add( sb.ToString() );
			
			if ( index == -1 )
				break;

			strString = strString.Substring( index + 2 );
		} while( true );
		
	}
	
	public static void Reset( this StringBuilder strString )
	{
		strString.Remove( 0, strString.Length );
	}
	
	// Jen Hash
	public static uint Hash( this string this_string)
	{
	    // Mixes each UTF-16 code unit in with shifts, adds and xors, and arithmetic wraps in the
	    // default unchecked context. An empty string hashes to 0.
	    uint hash = 0;
	
	    for (int i = 0; i < this_string.Length; ++i)
	    {
	        hash += this_string[i];
	        hash += (hash << 10);
	        hash ^= (hash >> 6);
	    }
		
	    hash += (hash << 3);
	    hash ^= (hash >> 11);
	    hash += (hash << 15);
	
	    return hash;
	}
}
