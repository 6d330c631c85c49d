/*
 * Plain record for one file: its path, upper-case name, group name, language and voice type, all
 * set by the constructor.
 */
using UnityEngine;
//===================================================================================================[[
public class fcFileInfo
{
    /// <summary>
    /// fcFilePath stores the full upper-case path with '/' separators here, while fcDownloadManager
    /// stores a base URL.
    /// </summary>
    public string               m_strFilePath;
    public string               m_strFileName;
    public string               m_strGroupName;
    public fcE_LANGUAGE_TYPE    m_eLanguageType;
    public fcE_VOICE_TYPE       _voice_type = fcE_VOICE_TYPE.Count;
    /// <summary>
    /// Count means no voice type: the field default, or Count passed to the constructor, makes
    /// p_is_voice false.
    /// </summary>
    public bool                 p_is_voice { get { return ( _voice_type == fcE_VOICE_TYPE.Count ) ? false : true; } }

    //---------------------------------------------------------------------------------------------[[
    public fcFileInfo( string strFilePath, string strFileName, string strGroupName, fcE_LANGUAGE_TYPE eLanguageType, fcE_VOICE_TYPE voice_type )
    {
        m_strFilePath   = strFilePath;
        m_strFileName   = strFileName;
        m_strGroupName  = strGroupName;
        m_eLanguageType = eLanguageType;
        _voice_type     = voice_type;
    }
}
