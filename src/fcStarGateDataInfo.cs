/*
 * Star gate settings: per-hero stamina and per-character score costs, plus tables keyed by grade,
 * rarity and sequence number. Every lookup method treats a missing key as zero instead of
 * throwing.
 */
using System.Collections.Generic;

public class fcStarGateDataInfo
{
    public int _heroPerStamina; // 일일제한 충전을 위한 개별 소모 값
    public int _sendPerCharacterScore; //획득 점수를 위한 개별 소모 값
    /// <summary>
    /// Each value pairs an open time (Key) with a keep time (Value) for one sequence number.
    /// </summary>
    public Dictionary<int, KeyValuePair<int, int>> _dailyPlayTime = new Dictionary<int, KeyValuePair<int, int>> ();
    public Dictionary<int, int> _gradeScoreValue = new Dictionary<int, int> (); //Key : ITEM_GRADE_TYPE
    public Dictionary<int, int> _rarityScoreValue = new Dictionary<int, int> (); //Key : ITEM_RARITY_TYPE

    public int GetGradeScoreValue ( int Grade )
    {
        int resultValue = 0;
        _gradeScoreValue.TryGetValue ( Grade, out resultValue );

        return resultValue;
    }

    public int GetratiryScoreValue ( int rarity )
    {
        int resultValue = 0;
        _rarityScoreValue.TryGetValue ( rarity, out resultValue );

        return resultValue;
    }

    /// <summary>
    /// Returns false, with both outputs at 0, when the sequence number has no entry. An entry of
    /// (3600, 600) gives OpenTime 3600 and KeepTime 600.
    /// </summary>
    public bool GetOpenTimeAndKeepTime ( int sequenceNum, out int OpenTime, out int KeepTime )
    {
        OpenTime = 0;
        KeepTime = 0;
        KeyValuePair<int, int> value;
        if ( _dailyPlayTime.TryGetValue ( sequenceNum, out value ) )
        {
            OpenTime = value.Key;
            KeepTime = value.Value;

            return true;
        }

        return false;
    }
}
