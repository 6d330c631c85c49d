/*
 * Updates the loading screen each frame with overall progress, plus a resource count shown only
 * when coming from the login scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_LoadingScene : MonoBehaviour
{
    private Slider _slider;
    private Text _txt;

    private GameObject _goProgress;

    void Awake()
    {
        fcUIUtil.FindComponent<Slider>(this.gameObject, "Slider", ref _slider, false);
        fcUIUtil.FindComponent<Text>(this.gameObject, "ProgressText", ref _txt, false);

        _goProgress = fcUIUtil.FindChild(this.gameObject, "Progress");
    }

    void OnDestroy()
    {

    }

    void Update()
    {
        // Once the loading manager reports the UI as closing, the view stops updating.
        if (fcUI_LoadingSceneManager.instance.IsCloseUI) return;

        // The counter shows only after the login scene and only while some resources are being
        // counted.
        bool isShow = fcGameManager.Instance.p_ePrevGameSceneType == fcE_GAME_SCENE_TYPE.LoginScene
            && fcResourceManager._progress_total_count > 0;
        
        if(_goProgress && _goProgress.activeSelf != isShow)
        {
            _goProgress.SetActive(isShow);
        }
        if(isShow)
        {
            _txt.text = string.Format("ResoruceLoad {0} / {1}", 
                fcResourceManager._progress_complete_count,
                fcResourceManager._progress_total_count);
        }

        // The slider always follows the manager's overall progress, whether or not the counter is
        // visible.
        _slider.value = fcUI_LoadingSceneManager.instance.CurrentProgress;
    }
}
