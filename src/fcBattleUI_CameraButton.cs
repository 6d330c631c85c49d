/*
 * Fades a camera toggle button in and out each frame, and flips the saved action-camera option
 * when its "Icon" child button is clicked. The canvas group starts invisible and unclickable.
 * Update then moves alpha at one unit per second: toward 0 when battle UI is gone or finished,
 * toward 0.5 when the action camera is off, and toward 1 when it is on.
 */
using UnityEngine;
using UnityEngine.UI;


public class fcBattleUI_CameraButton : MonoBehaviour
{
    private Button _btnCamera;
    private CanvasGroup _canvasGroup;

    void Awake()
    {
        fcUIUtil.FindComponent<Button>(gameObject, "Icon", ref _btnCamera, false);
        if (_btnCamera)
        {
            _btnCamera.onClick.AddListener(_ToggleBattleCamera);
        }
        
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
        _canvasGroup.blocksRaycasts = false;
        _canvasGroup.alpha = 0;
    }

    void Start()
    {
        // In world boss stages the object is deactivated, so Update never runs there.
        fcUIUtil.SetActive(gameObject, (StageType.WorldBoss != fcSingleton<fcBattleManager>.Instance.currentStageType));
    }

    void Update()
    {
        if (fcBattleUIManager.instance == null || fcBattleUIManager.instance.IsBattleFinish)
        {
            _canvasGroup.blocksRaycasts = false;
            _canvasGroup.alpha = Mathf.Max(0, _canvasGroup.alpha - Time.deltaTime);
        }
        else if (!fcSingleton<fcUserConfig>.Instance._optionInfo._use_action_camera)
        {
            _canvasGroup.blocksRaycasts = true;
            _canvasGroup.alpha = Mathf.Min(0.5f, _canvasGroup.alpha + Time.deltaTime);
        }
        else
        {
            _canvasGroup.blocksRaycasts = true;
            _canvasGroup.alpha = Mathf.Min(1, _canvasGroup.alpha + Time.deltaTime);
        }
    }

    void _ToggleBattleCamera()
    {
        fcSingleton<fcUserConfig>.Instance._optionInfo._use_action_camera = !fcSingleton<fcUserConfig>.Instance._optionInfo._use_action_camera;
        if (fcSingleton<fcUserConfig>.Instance._optionInfo._use_action_camera)
        {
            // Alpha jumps straight to the target level instead of waiting for Update to fade it.
            _canvasGroup.alpha = 1f;
        }
        else
        {
            // Turning the action camera off forces the battle camera back to Battle mode.
            fcSingleton<fcBattleManager>.Instance.battleCamera.SetCameraMode(fcBattleCamera.CameraMode.Battle, false);
            _canvasGroup.alpha = 0.5f;
        }
        
        // The option is persisted after every toggle.
        fcSingleton<fcUserConfig>.Instance.SaveOption();
    }
    
}
