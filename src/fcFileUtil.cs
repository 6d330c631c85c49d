using System.IO;

/// <summary>
/// file util.
/// </summary>
public static class fcFileUtil
{
	/// file에 text형태의 문자열 데이터를 읽어 문자로 반환한다.
	public static string ReadText( string fileFullPath )
	{
		string strReturn = string.Empty;
		strReturn = File.ReadAllText( fileFullPath );
		
		return strReturn;
	}
}
