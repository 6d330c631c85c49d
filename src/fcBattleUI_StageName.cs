/*
 * Shows the selected battle stage's name and icon. Awake registers this panel with the battle UI
 * manager, fills the Text and Image fields from the children named "Text" and "Icon", and hides
 * the panel. SetData later fills it and shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_StageName : MonoBehaviour
{
    [SerializeField]
    protected Text _txtStageName;
    [SerializeField]
    protected Image _imgStageIcon;
    private void Awake()
    {
        fcBattleUIManager.instance.stageNameUi = this;

        fcUIUtil.FindComponent<Text>(gameObject, "Text", ref _txtStageName);
        fcUIUtil.FindComponent<Image>(gameObject, "Icon", ref _imgStageIcon);

        // Keeps the panel hidden until SetData finds stage data.
        SetActive(false);
    }

    public void SetData()
    {
        fcDataInfoStage stageData = fcDataManager.Instance.GetDataInfo<fcDataInfoStage>(fcBattleManager.Instance.SelectStageKey, fcE_DATAINFO_TYPE.Stage);
        
        // If no stage data matches the selected key, the panel is hidden and no fields are set.
        if (stageData == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        if (_txtStageName)
        {
            _txtStageName.text = stageData._stageName;
        }

        if(_imgStageIcon)
        {
            // Loads the same fixed sprite for every stage; it is not read from the stage data.
            _imgStageIcon.sprite = fcResourceManager.Load<Sprite>("UIW_MissionIcon_Normal");
        }

        SetActive(true);
    }

    public void SetActive(bool active)
    {
        this.gameObject.SetActive(active);
    }
}
