/*
 * Holds a stage, a deck index, a preset index, a difficulty and a UI type with sub type in public
 * fields. The only constructor sets all six, so the field initializers are always replaced by its
 * arguments.
 */
using UnityEngine;


public class TimeLeapData
{
    public fcDataInfoStage _stageData;
    public int _deckIndex, _presetIndex;
    public float _difficulty;
    public fcE_UI_Type _refresh_ui_type = fcE_UI_Type.Count;
    public int _refresh_ui_sub_type = -1;

    public TimeLeapData(fcDataInfoStage stageData, int deckIndex, int presetIndex, float difficulty,fcE_UI_Type refresh_ui_type, int refresh_ui_sub_type)
    {
        _stageData = stageData;
        _deckIndex = deckIndex;
        _presetIndex = presetIndex;
        _difficulty = difficulty;
        _refresh_ui_type = refresh_ui_type;
        _refresh_ui_sub_type = refresh_ui_sub_type;
    }
}
