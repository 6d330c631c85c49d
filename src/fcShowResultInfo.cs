/*
 * Pairs a battle result with the result-menu type it is shown with; the constructor delegates to
 * SetData, so instances can be refilled later.
 */
using UnityEngine;

public class fcShowResultInfo
{
    public BattleResult             _battleResult;
    public fcE_BATTLE_RESULT_MENU_TYPE _menuType;
    
    public fcShowResultInfo(BattleResult battleResult, fcE_BATTLE_RESULT_MENU_TYPE menuType)
    {
        SetData(battleResult, menuType);
    }
    
    /// <summary>
    /// Replaces both fields as is, with no null check.
    /// </summary>
    public void SetData(BattleResult battleResult, fcE_BATTLE_RESULT_MENU_TYPE menuType)
    {
        _battleResult   = battleResult;
        _menuType       = menuType;
    }
}
