/*
 * Drives the battle pause button. The button fades out and stops taking clicks when there is no
 * battle UI manager, the battle is finished, or one of the three tutorial stages is selected, and
 * it fades back in otherwise. A click asks the battle UI manager to pause.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcBattleUI_GamePauseButton : MonoBehaviour

{
    #region Var
    private CanvasGroup _canvasGroup;

    #endregion    

    #region Method
    /// 컴포넌트 연결
    private void Awake()
    {
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (!_canvasGroup)
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();

        // Clicks stay blocked until Update has faded the button fully in.
        _canvasGroup.blocksRaycasts = false;
        var laserBtn = gameObject.GetComponent<fcUIButton>();
        if( laserBtn)
        {
            laserBtn.onClick.AddListener(_OnHandle_OpenBattleMenu);
        }
    }

    void Update()
    {
        // 게임 멈춘상태이면 끄기.
        if (fcBattleUIManager.instance == null ||
            fcBattleUIManager.instance.IsBattleFinish ||
            fcSingleton<fcBattleManager>.Instance.SelectStageKey == fcE_CONST.TUTORIAL_STAGE_1 ||
            fcSingleton<fcBattleManager>.Instance.SelectStageKey == fcE_CONST.TUTORIAL_STAGE_2 ||
            fcSingleton<fcBattleManager>.Instance.SelectStageKey == fcE_CONST.TUTORIAL_STAGE_3   )
        {
            _canvasGroup.blocksRaycasts = false;
            _canvasGroup.alpha = Mathf.Max( 0f, _canvasGroup.alpha - Time.deltaTime );
        }
        else
        {
			// Clicks are accepted only at full opacity. Alpha moves by Time.deltaTime each frame,
			// so a fade from 0 to 1 takes one second of game time.
			_canvasGroup.blocksRaycasts = _canvasGroup.alpha == 1f;
			_canvasGroup.alpha = Mathf.Min( 1f, _canvasGroup.alpha + Time.deltaTime );
        }
    }

    /// <summary>
    /// 버튼 호출
    /// </summary>
    void _OnHandle_OpenBattleMenu()
    {
		if (fcBattleUIManager.instance != null)
            fcBattleUIManager.instance.BattleGamePause();
    }



    #endregion
}
