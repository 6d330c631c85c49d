/*
 * Loads tabular game data into named sheets, either from a binary file holding several sheets or
 * from a tab-separated text file holding one. Every load clears the sheets loaded before it, and
 * the results are read back through FindSheet. The text-list methods parse simple line-based
 * string tables into a caller-owned dictionary or list, and they clear the sheet store as well.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class fcDataLoader
{
	/// <summary>
	/// Set only by LoadBinary from the first int32 of the file; text loads leave it unchanged.
	/// </summary>
	private int _iDataVersion;
	/// <summary>
	/// Sheets keyed by name: the stored sheet name for binary loads, the file name passed in for
	/// text loads.
	/// </summary>
	private Dictionary<string, fcDataSheet> _DataList = new Dictionary<string, fcDataSheet>();
	
	public int p_iDataVersion { get { return _iDataVersion; } }
	
	public fcDataLoader()
	{
		
	}
	public void Clear()
	{
		_DataList.Clear();
	}
	public bool LoadBinary( string strFileName )
	{
		// The early return happens before Clear, so a missing or empty file keeps the sheets
		// already loaded.
		byte[] data = fcResourceManager.LoadBytes(strFileName, true);
		if( data == null || data.Length == 0 )
		{
			return false;
		}

		Clear();
		
		MemoryStream memStream = new MemoryStream(data);
		BinaryReader binReader = new BinaryReader(memStream);
		try
		{
			// Binary layout: version, sheet count, then per sheet a name and column count, then
			// per column a name, type, element count and its (key, value) pairs.
			_iDataVersion = binReader.ReadInt32();

			int iSheetCount = binReader.ReadInt32();			
			for( int SI = 0; SI < iSheetCount; ++SI )
			{
				fcDataSheet dataSheet = new fcDataSheet();
				dataSheet.m_strName = fcUtil.ReadString(binReader, true);

				int iColumCount = binReader.ReadInt32();
				for( int CI = 0; CI < iColumCount; ++CI )
				{
					fcDataColum datum = new fcDataColum();				
					datum.m_strName = fcUtil.ReadString(binReader, true);
					datum.m_DataType = (fcE_DATA_TYPE)binReader.ReadInt32();
					
					int iElementCount = binReader.ReadInt32();
					for( int EI = 0; EI < iElementCount; ++EI )
					{
						fcDataElement element = new fcDataElement();						
						element.m_Key = binReader.ReadInt32();
						
						// For a type not listed here no value bytes are read and m_Data keeps its
						// default.
						switch( datum.m_DataType )
						{
						case fcE_DATA_TYPE.INT:
							element.m_Data = binReader.ReadInt32(); break;
						case fcE_DATA_TYPE.STRING:
						case fcE_DATA_TYPE.STRINGTRANS:
							element.m_Data = fcUtil.ReadString( binReader, true );
							break;
						case fcE_DATA_TYPE.FLOAT:
							element.m_Data = binReader.ReadSingle(); break;
						case fcE_DATA_TYPE.BOOL:
							element.m_Data = binReader.ReadBoolean(); break;
						}
						
						datum.AddData(element);
					}
					dataSheet.AddColum(datum);
				}
				// A repeated sheet name makes Add throw, which the catch below turns into a false
				// return.
				_DataList.Add(dataSheet.m_strName, dataSheet);
			}
		}
		catch( Exception )
		{
			return false;
		}
		
		return true;
	}
	
	public bool LoadText( string strFileName )
	{
		string text = fcResourceManager.LoadText(strFileName);
		if (text.Length == 0)
		{
			return false;
		}
		
		LoadText_String( strFileName, text );
		
		return true;
	}
	
	/// <summary>
	/// Row 0 gives column names, row 1 gives column types, and every later non-empty line is one
	/// data record.
	/// </summary>
	public void LoadText_String( string file_name, string strLoadText )
	{
		Clear();
		StringReader Reader = new StringReader( strLoadText );
		string strLine;
		int iRow = 0;
		int iPrimKey = 0;
		List<string> SubString = new List<string>();
		List<fcDataColum> DataColumList = new List<fcDataColum>();
		List<fcDataColum> ColumDeleteList = new List<fcDataColum>();
		fcDataSheet DataSheet = new fcDataSheet();
		
		DataSheet.m_strName = file_name;
		
		while((strLine = Reader.ReadLine()) != null)
		{
			if( strLine.Length <= 0 )
			{
				continue;
			}
			
			SubString.Clear();
			strLine.ReadSubStringByTab(ref SubString);

			if( iRow == 0 )
			{
				foreach( string strSubLine in SubString)
				{
					fcDataColum Colum = new fcDataColum();
					Colum.m_strName = strSubLine;
					DataColumList.Add(Colum);
				}
			}
			else if( iRow == 1 )
			{
				int iColumIndex = 0;
				foreach( string strSubLine in SubString)
				{
					string strType = strSubLine.Trim();
					// A row-1 field with no header column at this index makes the list indexer
					// throw.
					DataColumList[iColumIndex].m_DataType = GetDataType(strType);
					if( DataColumList[iColumIndex].m_DataType == fcE_DATA_TYPE.NONE )
					{
						// NONE columns stay in DataColumList until the end so that field positions
						// in data rows keep matching column indices.
						ColumDeleteList.Add(DataColumList[iColumIndex]);
					}
					iColumIndex++;
				}
			}
			else
			{
				int iColumIndex = 0;
				// Reset per row, so fields left of the "Key" column are stored under key 0. With
				// columns Key(int), Name(string), the row "5\tSword" stores 5 and "Sword" under
				// key 5.
				int iKey = 0;
				foreach( string strSubLine in SubString)
				{
					fcDataColum CurrColum = DataColumList[iColumIndex];
					if( CurrColum.m_DataType != fcE_DATA_TYPE.NONE )
					{
						fcDataElement Element = new fcDataElement();
						switch( CurrColum.m_DataType )
						{
						case fcE_DATA_TYPE.INT:
							Element.m_Data = Convert.ToInt32(strSubLine);
							if( CurrColum.m_strName == "Key" )
							{
								iKey = (int)Element.m_Data;
							}
							break;
						case fcE_DATA_TYPE.STRING:
						case fcE_DATA_TYPE.STRINGTRANS:
							Element.m_Data = strSubLine;
							break;
						case fcE_DATA_TYPE.FLOAT:
							// Uses the invariant culture, so "1.5" parses the same under any
							// system locale.
							Element.m_Data = Convert.ToSingle(strSubLine, System.Globalization.CultureInfo.InvariantCulture);
							break;
						case fcE_DATA_TYPE.BOOL:
							// Convert.ToBoolean accepts "True"/"False" in any case and throws on
							// other text; parse errors here are not caught.
							Element.m_Data = Convert.ToBoolean(strSubLine);
							break;
						}
						Element.m_Key = iKey;
						CurrColum.m_DataList.Add(iKey, Element);
					}
					iColumIndex++;
				}
				iPrimKey++;
			}
			iRow++;
		}

		foreach(fcDataColum DeleteColum in ColumDeleteList)
		{
			DataColumList.Remove(DeleteColum);
		}
		
		foreach(fcDataColum Colum in DataColumList)
		{
			DataSheet.AddColum(Colum);
		}
		
		_DataList.Add(DataSheet.m_strName, DataSheet);

		Reader.Close();
	}
	
	public bool LoadTextList(string strFileName, ref Dictionary<int, string> stringList, ref string strError)
	{
		string text = fcResourceManager.LoadText(strFileName);
		if (text.Length == 0)
		{
			return false;
		}

		return LoadText_String(text, ref stringList, strFileName, ref strError);
	}
	public bool LoadTextList( string strFileName, ref List<string> stringList, ref string strError)
	{
		if( LoadTextList(strFileName, ref stringList) == false )
		{ 
			strError = "데이터 에러: LoadText : " + strFileName;
			return false;
		}
		return true;
	}
	/// <summary>
	/// Line format is key, tab, value; lines beginning with ';' are comments and are skipped.
	/// </summary>
	public bool LoadText_String( string strText, ref Dictionary<int, string> stringList, string strFileName, ref string strError )
	{
		// Clears the shared sheet store too, not just stringList.
		Clear();
		stringList.Clear();
		
		StringReader Reader = new StringReader(strText);
		string strLine, strSubLine;
		int iFindIndex = 0;
		while((strLine = Reader.ReadLine()) != null)
		{
			if( strLine.Length <= 0 )
			{
				continue;
			}
			
			iFindIndex = strLine.IndexOf(";");
			if( iFindIndex == 0 )
			{
				continue;
			}
			iFindIndex = strLine.IndexOf("\t");
			if( iFindIndex == -1 )
			{
				strError = "데이터 에러: LoadText(Not found Tab!) : " + strFileName + "(" + strLine + ")";
				return false;
			}

			// For "HELLO\tHi\tthere" the key is "HELLO" and the value becomes "Hithere", since
			// every tab in the remainder is removed.
			strSubLine = strLine.Substring(0, iFindIndex);
			strLine = strLine.Substring(iFindIndex);
			strLine = strLine.Replace("\t",string.Empty);
			// Entries are keyed by the key string's GetHashCode, so lookups must hash the same
			// string, and two keys with equal hashes are rejected as duplicates.
			if( stringList.ContainsKey(strSubLine.GetHashCode()) == true )
			{
				strError = "데이터 에러: Duplicate key : " + strFileName + "(" + strLine + ")";
				return false;
			}
			stringList.Add(strSubLine.GetHashCode(), strLine);				
		}
		
		Reader.Close();

		return true;
	}
	public bool LoadTextList(string strFileName, ref List<string> stringList)
	{
		string text = fcResourceManager.LoadText(strFileName);
		if (text.Length == 0)
		{
			return false;
		}

		return LoadTextList_String(text, ref stringList, strFileName);
	}
	public bool LoadTextList_String( string strText, ref List<string> stringList, string strFileName )
	{
		Clear();
		stringList.Clear();
		
		StringReader Reader = new StringReader(strText);
		string strLine;
		int iFindIndex = 0;
		while((strLine = Reader.ReadLine()) != null)
		{
			if( strLine.Length <= 0 )
			{
				continue;
			}
			
			// Lines starting with ';' or with a tab are skipped; every other non-empty line is
			// appended in file order.
			iFindIndex = strLine.IndexOf(";");
			if( iFindIndex == 0 )
			{
				continue;
			}
			iFindIndex = strLine.IndexOf("\t");
			if( iFindIndex == 0 )
			{
				continue;
			}
			iFindIndex = strLine.IndexOf("\\n");
			if( iFindIndex != 0 )
			{
				strLine = strLine.Replace("\\n", "\n");
			}
			stringList.Add(strLine);				
		}
		
		Reader.Close();
		
		return true;
	}
	
	/// <summary>
	/// Matching is exact and case-sensitive, and any unrecognised type name maps to NONE, which
	/// drops that column.
	/// </summary>
	private fcE_DATA_TYPE GetDataType( string strType )
	{
		if( strType == "int" )
		{
			return fcE_DATA_TYPE.INT;
		}
		else if( strType == "string" )
		{
			return fcE_DATA_TYPE.STRING;
		}
		else if( strType == "float" )
		{
			return fcE_DATA_TYPE.FLOAT;
		}
		else if( strType == "bool" )
		{
			return fcE_DATA_TYPE.BOOL;
		}
		else if( strType == "none" )
		{
			return fcE_DATA_TYPE.NONE;
		}
		else if( strType == "stringTrans" )
		{
			return fcE_DATA_TYPE.STRINGTRANS;
		}
		return fcE_DATA_TYPE.NONE;
	}
	public fcDataSheet FindSheet( string strName )
	{
		fcDataSheet dataSheet;
		// Returns null when no sheet has that name.
		return _DataList.TryGetValue(strName, out dataSheet) ? dataSheet : null;
	}
	
	public void AddDataSheet( fcDataSheet dataSheet )
	{
		// The first sheet added under a name wins; a later one with the same name is ignored
		// without an error.
		if( FindSheet( dataSheet.m_strName) == null )
		{
			_DataList.Add( dataSheet.m_strName, dataSheet);
		}
	}
}
