/*
 * Holds one loaded asset's file and bundle names, its WWW request, and its language and voice
 * type, all set together by the single constructor.
 */
using UnityEngine;
using System;

public class fcAssetInfo
{
    public string                   m_strFileName;			// 에셋
    public string                   m_strBundleName;		    // 에셋 번들
    public WWW                      m_www;
    public fcE_LANGUAGE_TYPE        m_eLanguageType;
    public fcE_VOICE_TYPE           _voice_type          = fcE_VOICE_TYPE.Count;

    public fcAssetInfo( string strFileName, string strBundleName, WWW www, fcE_LANGUAGE_TYPE eLanguageType, fcE_VOICE_TYPE voice_type  )
    {
        m_strFileName       = strFileName;
        m_strBundleName     = strBundleName;
        m_www               = www;
        m_eLanguageType     = eLanguageType;
        _voice_type         = voice_type;
    }

    /// <summary>
    /// Count marks a non-voice asset. The field default, or Count passed in, makes p_is_voice
    /// false; any other voice type makes it true.
    /// </summary>
    public bool p_is_voice { get { return ( _voice_type == fcE_VOICE_TYPE.Count ) ? false : true; } }
}
