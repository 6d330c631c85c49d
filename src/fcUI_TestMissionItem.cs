/*
 * A list row for one test stage: SetData stores the stage and shows its name, and the start button
 * opens the stage info UI for whichever stage was set last.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_TestMissionItem : MonoBehaviour
{
    [SerializeField]
    private Text _title = null;
    [SerializeField]
    private fcUIButton _button_start = null;

    private fcDataInfoStage _stage_data = null;

    private void Awake()
    {
        _button_start.onClick.AddListener(() =>
            {
                fcUIManager.Instance.OpenStageInfoUI(_stage_data);
            });
    }

    public void SetData(fcDataInfoStage stage_data)
    {
        _stage_data = stage_data;
        _title.text = stage_data._stageName;
    }
}
