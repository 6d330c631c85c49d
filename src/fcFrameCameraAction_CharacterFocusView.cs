/*
 * Drives the battle camera's character focus view for one animation frame. When it fires for a
 * character that passes CheckCameraSkill, it either turns the focus view on at a marking position
 * with front and focus offsets and a fade-in speed, also calling CameraSkillOneExecute on the
 * character, or turns the view off with the same speed and immediate flag. EndProcess skips the
 * skill check: it switches the view off with zero speed and the immediate flag and, when the
 * character exists, ends the camera skill and resets the lowered sound volume.
 */
using SimpleJSON;
using UnityEngine;

//============================================================================
// fcFrameCameraAction_CharacterFocusView
// - 캐릭터 중점 Focus 뷰를 시작한다.
//============================================================================
public class fcFrameCameraAction_CharacterFocusView : fcFrameEdit, fcFrameBase
{
    public float p_frameTime { get { return _frameTime; } set { _frameTime = value; } }

    public fcFrameCameraAction_CharacterFocusView(string name, JSONNode node)
        : base(name, node)
    { }

    private float _frameTime = 0;
    private bool _immediately = false;

    // focus view 또는 단순 view 를 구분할 수 있도록 추가
    private bool _enable_view = true;

    private Vector3 _front_view_offset = Vector3.one;
    private Vector3 _focus_view_offset = Vector3.zero;
    private float _fadein_speed = 2f;

    private fcEffectMarker.eMarkingPosition _marking_position = fcEffectMarker.eMarkingPosition.Head;

    protected override fcFrameEdit _AddChild(JSONNode node, string classType, string ChildName)
    {
        return null;
    }

    /// <summary>
    /// Every field, including the Head marking and the fade-in speed of 2, is overwritten from the
    /// node, so those initializers apply only before loading.
    /// </summary>
    protected override bool _Load(JSONNode node)
    {
        _frameTime = node["Time"].AsFloat;
        // MarkingPosition is read as an integer and cast straight to the enum, so the number is
        // used as the enum's underlying value.
        _marking_position = (fcEffectMarker.eMarkingPosition)node["MarkingPosition"].AsInt;
        _enable_view = node["EnableView"].AsBool;
        _immediately = node["Immediately"].AsBool;
        _front_view_offset = node["FrontViewOffset"].AsVector3;
        _focus_view_offset = node["FocusViewOffset"].AsVector3;        
        _fadein_speed = node["FadeinSpeed"].AsFloat;

        return true;
    }

    public void Execute(GameObject parent, float currentTime, bool isVisible)
    {
        // 필살기가 아니면 여기서 취소
        if (!fcFrameCameraAction_StartActionView.CheckCameraSkill(parent))
            return;

        if (fcSingleton<fcBattleManager>.Instance != null && fcSingleton<fcBattleManager>.Instance.battleCamera != null)
        {
            /// camera view 를 사용하는 경우
            if (_enable_view)
            {
                /// camera view 보여준다.
                fcSingleton<fcBattleManager>.Instance.battleCamera.SetBattle_CharacterFocusView(parent, _marking_position, 
                                                                        _front_view_offset, _focus_view_offset, _fadein_speed, _immediately);

                // 카메라 스킬용 타겟 음소거 처리
                fcAnimationController animController = parent.GetComponent<fcAnimationController>();
                if( animController != null && animController.character != null)
                {
                    animController.character.CameraSkillOneExecute();
                }
            }
            /// camera view 를 사용하지 않는 경우
            else
            {
                /// camera view 를 중단한다.
                fcSingleton<fcBattleManager>.Instance.battleCamera.Disable_CharacterFocusView(parent, _fadein_speed, _immediately);
            }            
        }
    }

    public void EndProcess(GameObject parent)
    {
        if (fcSingleton<fcBattleManager>.Instance != null && fcSingleton<fcBattleManager>.Instance.battleCamera != null)
        {
            // Unlike Execute, this passes zero speed and true for the immediate flag instead of
            // the loaded values.
            fcSingleton<fcBattleManager>.Instance.battleCamera.Disable_CharacterFocusView(parent, 0f, true);
        }

        // 캐릭터 focus view가 끝날떄 전부다 끝내도록 보장해준다.
        fcAnimationController animController = parent.GetComponent<fcAnimationController>();
        if (animController != null && animController.character != null)
        {
            // LowVolumeReset is called only inside this branch, so it needs both a controller and
            // a character.
            animController.character.CameraSkillExecuteEnd();

            // 볼륨 복구
            fcSingleton<fcSoundManager>.Instance.LowVolumeReset();
        }
    }

    public void CollectPreloadAsset()
    { }
}
