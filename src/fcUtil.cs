/*
 * Holds static helpers that the partial fcUtil class shares. They read length-prefixed strings
 * from a BinaryReader, measure signed angles between vectors on the horizontal plane, and parse
 * "x, y, z" text into a Vector3. They also snap a position onto terrain with a vertical raycast
 * and reindent an XML string with tabs. GetVector3ByString relies on the float GetSplitList
 * extension, and GetVectorAngle relies on AngleDir for its sign.
 */
using UnityEngine;

using System.IO;
using System.Collections.Generic;

using System.Text;

using System.Diagnostics.CodeAnalysis;

using System.Security.Cryptography;

using System.Xml;

/// <summary>
/// Util class
/// </summary>
public static partial class fcUtil
{
	public static void ScreenRotation()
	{
	}
	
	/// <summary>
	/// 바이너리로 읽어들인 바이트 배열에 있는 Unicode or ASCII 데이타를 String으로 변환하는 Uitil
	/// </summary>
	/// <param name="binaryReader"></param>
	public static string ReadString(BinaryReader binaryReader, bool bUnicode = true)
	{
		// Bytes per character: 2 for UTF-16, 1 for ASCII.
		int byteAmount = 2;
		if (bUnicode == false)
			byteAmount = 1;
		// The Int32 prefix is a character count, not a byte count, so a prefix of 5 reads 10 bytes
		// in Unicode mode.
		int textLength = binaryReader.ReadInt32() * byteAmount;
		
		byte[] bytes = binaryReader.ReadBytes(textLength);
		string text;
		
		if (bUnicode == true)
		{
			UnicodeEncoding unicode = new UnicodeEncoding();
			text = unicode.GetString(bytes);
		}
		else
		{
			ASCIIEncoding ascci = new ASCIIEncoding();
			text = ascci.GetString(bytes);			
		}
			
		return text;
	}

	// vector 값을 비교하여 각도 계산.
	public static float GetVectorAngle( Vector3 currentVector, Vector3 targetVector )
	{
		// Vector3.Angle only gives 0..180. A -1 from AngleDir maps it onto 180..360, so forward to
		// right gives 90 and forward to left gives 270.
		float angle = Vector3.Angle( currentVector, targetVector );
		
		if ( AngleDir( currentVector, targetVector) == -1 )
		{
			angle = 360 - angle;
			
			// Results within 0.0001 of 360 are folded back to just below 0.
			if ( angle > 359.9999f )
				angle -= 360;
			
			return angle;
		}
	
		return angle;
	}
	
	// 각도 방향
	public static int AngleDir( Vector3 current_vector, Vector3 target_vector )
	{
		// CrossProduct.
		Vector3 perpendicular = Vector3.Cross( current_vector, target_vector );
		
		// DotProduct.
		float param = Vector3.Dot( perpendicular, Vector3.up );
		
		// The sign is the y of the cross product. It is zero when the vectors are parallel or
		// their cross product has no vertical part.
		if ( param > 0 )
			return 1;
		else if ( param < 0 )
			return -1;
		else
			return 0;	
	}
	
	// 스트링으로 부터 벡터를 가져온다. 형식 x, y, z
	public static Vector3 GetVector3ByString( string text )
	{
		// Only the exact empty string is caught here. Any other non-numeric piece reaches
		// GetSplitList, which throws.
		if ( text == string.Empty )
			return Vector3.zero;
		
		Vector3 v3Temp = new Vector3();
		
		List<float> fList = new List<float>();
		text.GetSplitList( ',', ref fList );
		
		// Any count other than three, such as "1,2", yields Vector3.zero.
		if ( fList.Count != 3 )
			return Vector3.zero;
		
		v3Temp.Set( fList[0], fList[1], fList[2] );
		fList.Clear();
		
		return v3Temp;
	}
	
	// Raycast value를 가져온다.
	public static bool GetTerrainPosition ( Vector3 position, float offset, out Vector3 resultPosition )
	{
		RaycastHit hit;
		
		// The ray starts offset above the position and travels 2*offset down, so only terrain
		// within ±offset of its height on the fcLayer.p_pick_terrain mask is hit.
		if ( Physics.Raycast( position + new Vector3(0.0f, offset, 0.0f), -Vector3.up, out hit, offset*2, fcLayer.p_pick_terrain ) )
		{
			resultPosition = hit.point;
			return true;
		}
		
		// On a miss the caller gets the input position back together with false.
		resultPosition = position;
		return false;
	}
	
	// string value를 Xml 문서로 만든다.
	public static string ConvertXmlStringIndented( string xml )
	{
		XmlWriterSettings settings = new XmlWriterSettings(); 
		
		settings.Indent = true; 
		settings.IndentChars = "\t"; 
		settings.NewLineHandling = NewLineHandling.Replace; 
		
		StringBuilder stringBuilder = new StringBuilder(); 
		XmlWriter writer = XmlWriter.Create( stringBuilder, settings );
		
		XmlDocument doc = new XmlDocument(); 
		// With no resolver, loading does not fetch external references named in the XML.
		doc.XmlResolver = null;
		doc.LoadXml( xml );
		doc.Save(writer); 
		
		return stringBuilder.ToString();
	}
}
