/*
 * Plays a named camera effect at a local position when the frame fires, but only for a character
 * that passes fcFrameCameraAction_StartActionView.CheckCameraSkill and only while the battle
 * manager and its battle camera exist. The OnlyOne flag skips the frame while another action
 * camera effect is still present, and EndProcess tells any present effect to end its loop with a
 * zero delay. No asset is registered for preloading.
 */
using SimpleJSON;
using UnityEngine;


//============================================================================
// fcFrameCameraAction_CameraEffect
// - 카메라 효과 이펙트를 플레이 한다.
//============================================================================
public class fcFrameCameraAction_CameraEffect : fcFrameEdit, fcFrameBase
{
    public float p_frameTime { get { return _frameTime; } set { _frameTime = value; } }

    public fcFrameCameraAction_CameraEffect(string name, JSONNode node)
        : base(name, node)
    { }

    private float _frameTime = 0;
    private string _camera_effect_name = string.Empty;
    private Vector3 _local_position = Vector3.zero;
    private bool _isOnlyOne = false;

    protected override fcFrameEdit _AddChild(JSONNode node, string classType, string ChildName)
    {
        return null;
    }

    protected override bool _Load(JSONNode node)
    {
        // Each value is overwritten from the node, so the field initializers matter only before
        // loading.
        _frameTime = node["Time"].AsFloat;
        _camera_effect_name = node["CameraEffect"];
        _local_position = node["Position"].AsVector3;
        _isOnlyOne = node["OnlyOne"].AsBool;
        return true;
    }

    public void Execute(GameObject parent, float currentTime, bool isVisible)
    {
        // The skill gate runs before the battle manager checks, so characters that fail it never
        // reach the camera.
        if (!fcFrameCameraAction_StartActionView.CheckCameraSkill(parent))
            return;

        if (fcSingleton<fcBattleManager>.Instance != null && fcSingleton<fcBattleManager>.Instance.battleCamera != null)
        {
            // 카메라 효과가 하나만 나오는 경우 이전 이펙트가 없을 때만 생성한다.
            if (_isOnlyOne && fcSingleton<fcBattleManager>.Instance.battleCamera.p_action_camera_effect != null)
            {
                return;
            }

            fcSingleton<fcBattleManager>.Instance.battleCamera.Set_CameraEffect(parent, _camera_effect_name, _local_position);
        }
    }

    public void EndProcess(GameObject parent)
    {
        /// 카메라 효과가 출력 중이라면 미리 종료해 준다. 스킬이 종료되면 해당 이펙트도 사라져야 한다.
        /// 반복 가능성이 있는 이펙트만 넘긴다.
        if (fcSingleton<fcBattleManager>.Instance != null && fcSingleton<fcBattleManager>.Instance.battleCamera != null 
                            && fcSingleton<fcBattleManager>.Instance.battleCamera.p_action_camera_effect != null)
        {
            fcSingleton<fcBattleManager>.Instance.battleCamera.p_action_camera_effect.SetDestroyLoop(0f);
        }
    }

    public void CollectPreloadAsset()
    { }
}
