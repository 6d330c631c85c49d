/*
 * Reads a language from a file name's three-letter suffix, guesses a text encoding from raw bytes,
 * and maps languages to the two voice types; the asset bundle loader uses these to sort bundles
 * and assets by language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

public class fcResourceUtil
{
    public static string VOICE_VARIANT = ".voice";

    /// <summary>
    /// Filled once from the enum names, pairing each name with the value equal to its position, so
    /// it relies on the enum values running 0, 1, 2 without gaps.
    /// </summary>
    private static List<KeyValuePair<string, fcE_LANGUAGE_TYPE>> s_listLanguage = new List<KeyValuePair<string, fcE_LANGUAGE_TYPE>>();

    public static fcE_LANGUAGE_TYPE GetLanguageType(string strFileName)
    {
        if (s_listLanguage.Count == 0)
        {
            string[] strTypeList = Enum.GetNames(typeof(fcE_LANGUAGE_TYPE));

            for (int i = 0; i < strTypeList.Length; ++i)
            {
                s_listLanguage.Add(new KeyValuePair<string, fcE_LANGUAGE_TYPE>(strTypeList[i], (fcE_LANGUAGE_TYPE)i));
            }
        }

        fcE_LANGUAGE_TYPE eLanguageType = fcE_LANGUAGE_TYPE.KOR;
        string strUpperFileName = Path.GetFileName(strFileName);
        int nSpiltCharIndex = strUpperFileName.LastIndexOf("_");
        int nLastDotIndex = strUpperFileName.LastIndexOf("."); //확장자 부분의 인덱스

        
        // Example: "Title_CHN.png" has '_' at 5 and '.' at 9, so 9 - 5 - 1 = 3 gives "CHN"; any
        // other length, or a missing '_' or dot, keeps the KOR default, as does a suffix that
        // matches no enum name ignoring case.
        int nStrLen = nLastDotIndex - nSpiltCharIndex - 1;
        if (nSpiltCharIndex != -1 && nLastDotIndex != -1 && nStrLen == 3)
        {
            string strLanguageType = strUpperFileName.Substring(nSpiltCharIndex + 1, nStrLen);
            var languageIter = s_listLanguage.Where(dataInfo => string.Compare(dataInfo.Key, strLanguageType, System.StringComparison.OrdinalIgnoreCase) == 0);
            if (languageIter.Count() > 0)
            {
                eLanguageType = languageIter.ElementAt(0).Value;
            }
        }

        return eLanguageType;
    }

    public static Encoding GetEncodingType(byte[] btData)
    {
        Encoding nEncoding = Encoding.Default;

        // Well-formed UTF-8 or a leading EF BB BF mark selects UTF-8; pure ASCII and an empty
        // array pass the first test, so an empty array is never indexed.
        if (_IsUTF8Bytes(btData) || (btData[0] == 0xEF && btData[1] == 0xBB && btData[2] == 0xBF))
        {
            nEncoding = Encoding.UTF8;
        }
        else if (btData[0] == 0xFE && btData[1] == 0xFF)
        {
            nEncoding = Encoding.BigEndianUnicode;
        }
        else if (btData[0] == 0xFF && btData[1] == 0xFE)
        {
            nEncoding = Encoding.Unicode;
        }
        return nEncoding;
    }

    private static bool _IsUTF8Bytes(byte[] btData)
    {

        // Holds one plus the continuation bytes still expected; 1 means the next byte must start a
        // new character.
        int charByteCounter = 1;
        for (int i = 0; i < btData.Length; ++i)
        {
            byte curByte = btData[i];
            if (charByteCounter == 1)
            {
                if (curByte < 0x80)
                {
                    continue;
                }

                // Counts the lead byte's leading one bits: 0xE2 shifts to 0xC4 and 0x88 before a
                // clear bit, giving 3 for a three-byte character.
                while (((curByte <<= 1) & 0x80) != 0)
                {
                    charByteCounter++;
                }

                if (charByteCounter == 1 || charByteCounter > 6)
                {
                    return false;
                }
            }
            else
            {
                if ((curByte & 0xC0) != 0x80)
                {
                    return false;
                }

                charByteCounter--;
            }
        }

        // A buffer that ends partway through a multi-byte character is not valid UTF-8.
        if (charByteCounter > 1)
        {
            return false;
        }

        return true;
    }

    public static fcE_VOICE_TYPE ConvertToVoice(fcE_LANGUAGE_TYPE language_type)
    {
        // KOR and CHN share Korean voice; every other language uses ENG.
        switch (language_type)
        {
            case fcE_LANGUAGE_TYPE.KOR:
            case fcE_LANGUAGE_TYPE.CHN:
                return fcE_VOICE_TYPE.KOR;
            default:
                return fcE_VOICE_TYPE.ENG;
        }

    }
}
