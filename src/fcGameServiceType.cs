/*
 * Holds the game's service type, text language and voice language as mutable statics, and converts
 * between device languages, language names and flag icon codes. Country-dependent choices read the
 * player's country from the fcPlayerInfo singleton, so that value must be set before CheckCountry
 * is called or a generic Chinese device language is resolved. Parsing falls back to Count, and
 * unmapped languages fall back to English or to an empty flag code.
 */
using UnityEngine;

public class fcGameServiceType
{
    /// <summary>
    /// Returns true only when the player's country string matches an entry exactly, since
    /// List.Contains compares strings case-sensitively. The array is copied into a list just to
    /// call Contains, and a null array throws from the List constructor.
    /// </summary>
    public static bool CheckCountry ( string[] use_country )
    {
        System.Collections.Generic.List<string> use_language_list = new System.Collections.Generic.List<string> ( use_country );
        if ( use_language_list.Contains ( fcSingleton<fcPlayerInfo>.Instance._user_country ) )
        {
            return true;
        }
        return false;
    }
    public static fcE_SERVICE_TYPE SERVICE_TYPE = fcE_SERVICE_TYPE.GLOBAL; // 게임 서비스 타입
    public static fcE_LANGUAGE_TYPE LANGUAGE_TYPE = fcE_LANGUAGE_TYPE.KOR; // 게임 텍스트 언어
    public static fcE_VOICE_TYPE VOICE_TYPE = fcE_VOICE_TYPE.KOR; // 게임 음성 언어

    // 언어 및 음성을 로드했나?
    public static bool IS_LOAD_LANGUAGE;
    /// <summary>
    /// Both flags start false, the default for static bools, until something assigns them.
    /// </summary>
    public static bool IS_LOAD_VOICE;

    /// <summary>
    /// Starts from ENG, so every device language without a case, including Unknown, maps to
    /// English. Generic Chinese is split by country: a player country of "TW" gives TWN and any
    /// other value gives CHN. The explicit Simplified and Traditional values ignore the country.
    /// </summary>
    public static fcE_LANGUAGE_TYPE ConvertToGameLanguage ( SystemLanguage system_language )
    {
        fcE_LANGUAGE_TYPE eng = fcE_LANGUAGE_TYPE.ENG;

        switch ( system_language )
        {
            case SystemLanguage.Korean:
                eng = fcE_LANGUAGE_TYPE.KOR;
                break;
            case SystemLanguage.Japanese:
                eng = fcE_LANGUAGE_TYPE.JPN;
                break;
            case SystemLanguage.Chinese:
                eng = fcSingleton<fcPlayerInfo>.Instance._user_country == "TW" ? fcE_LANGUAGE_TYPE.TWN : fcE_LANGUAGE_TYPE.CHN;
                break;
            case SystemLanguage.ChineseSimplified:
                eng = fcE_LANGUAGE_TYPE.CHN;
                break;
            case SystemLanguage.ChineseTraditional:
                eng = fcE_LANGUAGE_TYPE.TWN;
                break;
            case SystemLanguage.French:
                eng = fcE_LANGUAGE_TYPE.FRA;
                break;
            case SystemLanguage.German:
                eng = fcE_LANGUAGE_TYPE.DEU;
                break;
            case SystemLanguage.Indonesian:
                eng = fcE_LANGUAGE_TYPE.IDN;
                break;
            case SystemLanguage.Italian:
                eng = fcE_LANGUAGE_TYPE.ITA;
                break;
            case SystemLanguage.Portuguese:
                eng = fcE_LANGUAGE_TYPE.PRT;
                break;
            case SystemLanguage.Russian:
                eng = fcE_LANGUAGE_TYPE.RUS;
                break;
            case SystemLanguage.Spanish:
                eng = fcE_LANGUAGE_TYPE.ESP;
                break;
            case SystemLanguage.Swedish:
                eng = fcE_LANGUAGE_TYPE.SWE;
                break;
            case SystemLanguage.Thai:
                eng = fcE_LANGUAGE_TYPE.THA;
                break;
            case SystemLanguage.Turkish:
                eng = fcE_LANGUAGE_TYPE.TUR;
                break;
            case SystemLanguage.Vietnamese:
                eng = fcE_LANGUAGE_TYPE.VNM;
                break;
        }

        return eng;
    }

    /// <summary>
    /// Case-insensitive parse of a language name, so "kor" gives KOR. Null, empty or unknown names
    /// return Count.
    /// </summary>
    public static fcE_LANGUAGE_TYPE GetLanguageType ( string language )
    {
        try
        {
            return (fcE_LANGUAGE_TYPE)System.Enum.Parse ( typeof (fcE_LANGUAGE_TYPE), language, true );
        }
        catch
        {
            return fcE_LANGUAGE_TYPE.Count;
        }
    }

    /// <summary>
    /// Returns the two-letter country code used as a flag icon name; ENG maps to "US". Languages
    /// with no case, such as VNM and Count, return an empty string.
    /// </summary>
    public static string GetFlagIconName ( fcE_LANGUAGE_TYPE language )
    {
        string retStr = string.Empty;

        switch ( language )
        {
            case fcE_LANGUAGE_TYPE.ENG:
                retStr = "US";
                break;
            case fcE_LANGUAGE_TYPE.KOR:
                retStr = "KR";
                break;
            case fcE_LANGUAGE_TYPE.JPN:
                retStr = "JP";
                break;
            case fcE_LANGUAGE_TYPE.CHN:
                retStr = "CN";
                break;
            case fcE_LANGUAGE_TYPE.TWN:
                retStr = "TW";
                break;
            case fcE_LANGUAGE_TYPE.DEU:
                retStr = "DE";
                break;
            case fcE_LANGUAGE_TYPE.ESP:
                retStr = "ES";
                break;
            case fcE_LANGUAGE_TYPE.FRA:
                retStr = "FR";
                break;
            case fcE_LANGUAGE_TYPE.ITA:
                retStr = "IT";
                break;
            case fcE_LANGUAGE_TYPE.RUS:
                retStr = "RU";
                break;
            case fcE_LANGUAGE_TYPE.SWE:
                retStr = "SE";
                break;
            case fcE_LANGUAGE_TYPE.TUR:
                retStr = "TR";
                break;
            case fcE_LANGUAGE_TYPE.IDN:
                retStr = "ID";
                break;
            case fcE_LANGUAGE_TYPE.PRT:
                retStr = "PT";
                break;
            case fcE_LANGUAGE_TYPE.THA:
                retStr = "TH";
                break;
        }

        return retStr;
    }
}
