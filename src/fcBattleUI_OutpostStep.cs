/*
 * Shows the outpost step banner. SetStep activates it and fills in the step text for positive
 * steps, and Update hides it once layer 0 of its Animator has played past one full cycle.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_OutpostStep : fcMono
{
    int _step;
    Text _txtStep;

    Animator _animator;

    bool _isCurrentReconnect;
    public bool isCurrentReconnect
    {
        set { _isCurrentReconnect = value; }
    }

    protected void Awake()
    {
        fcUIUtil.FindComponent(gameObject, "StepNumber", ref _txtStep);
        _animator = gameObject.GetComponent<Animator>();
        // Starts hidden; only SetStep with a positive step shows it.
        fcUIUtil.SetActive(gameObject, false);
    }

    protected void OnEnable()
    {
        // Recomputed on every enable from the reconnect flag or the continued outpost state; the
        // setter lets callers override it.
        _isCurrentReconnect = fcSingleton<fcBattleManager>.Instance.isReConnect || fcSingleton<fcPlayerInfo>.Instance.outpostInfo.is_continued;
    }

    private void Update()
    {
        AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.normalizedTime > 1.0f)
        {
            gameObject.SetActive(false);
        }
    }

    public void SetStep(int step)
    {
        bool stepActive = step > 0;
        fcUIUtil.SetActive(gameObject, stepActive);

        if (stepActive)
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.BATTLE_STAGE_NOTICE_1, true);

            _step = step;
            string txtSTep = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Step");
            _txtStep.text = txtSTep.Replace("{Step}", _step.ToString());
        }
    }
}
