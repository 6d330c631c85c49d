/*
 * Starts or stops the battle camera's action view when an animation frame fires, using the loaded
 * fade-in speed. Its static CheckCameraSkill is the shared gate for the camera frame classes: they
 * act only for a character flagged isMyCharacter, created with the default create type, of high
 * enough rarity, and while a skill state reports a critical. EndProcess disables the action view
 * at a fixed speed of 2 without checking the gate.
 */
using SimpleJSON;
using UnityEngine;

//============================================================================
// fcFrameCameraAction_StartActionView
// - 필살기 액션뷰를 시작한다.
//============================================================================
public class fcFrameCameraAction_StartActionView : fcFrameEdit, fcFrameBase
{
    public float p_frameTime { get { return _frameTime; } set { _frameTime = value; } }

    public fcFrameCameraAction_StartActionView(string name, JSONNode node)
        : base(name, node)
    { }

    private float _frameTime = 0;

    private bool _enable_view = true;
    private float _fadein_speed = 3f;

    protected override fcFrameEdit _AddChild(JSONNode node, string classType, string ChildName)
    {
        return null;
    }

    protected override bool _Load(JSONNode node)
    {
        _frameTime = node["Time"].AsFloat;
        _enable_view = node["EnableView"].AsBool;
        // The fade-in speed is read from the JSON key "Speed".
        _fadein_speed = node["Speed"].AsFloat;
        return true;
    }

    public void Execute(GameObject parent, float currentTime, bool isVisible)
    {
        // 필살기가 아니면 여기서 취소
        if (!CheckCameraSkill(parent))
            return;        

        if (fcSingleton<fcBattleManager>.Instance != null && fcSingleton<fcBattleManager>.Instance.battleCamera != null)
        {
            /// camera view 를 사용하는 경우
            if (_enable_view)
            {
                /// camera view 보여준다.
                fcSingleton<fcBattleManager>.Instance.battleCamera.Start_ActionView(parent, _fadein_speed);
            }
            /// camera view 를 사용하지 않는 경우
            else
            {
                /// camera view 를 중단한다.
                fcSingleton<fcBattleManager>.Instance.battleCamera.Disable_ActionView(parent, _fadein_speed);
            }
        }
    }

    public void EndProcess(GameObject parent)
    {
        if (fcSingleton<fcBattleManager>.Instance != null && fcSingleton<fcBattleManager>.Instance.battleCamera != null)
        {
            fcSingleton<fcBattleManager>.Instance.battleCamera.Disable_ActionView(parent, 2f); 
        }
    }

    /// <summary>
    /// Returns true only when every test passes; a missing controller or character, or a state
    /// other than Casting, SkillAttack or Rush, gives false. GetComponent is called on parent
    /// without a null check.
    /// </summary>
    public static bool CheckCameraSkill(GameObject parent)
    {
        fcAnimationController animController = parent.GetComponent<fcAnimationController>();
        if( animController != null && animController.character != null && animController.character.isMyCharacter )
        {   
            // 서포트 제외
            if(animController.character.characterInfo.p_Character_create_type != default(HERO_CREATE_TYPE))
                return false;

            // LR 가능 여부 추가 ( lower recommend )
            if((int)animController.character.characterInfo.p_Data_character._heroRarity < (int)fcSingleton<fcDataManager>.Instance._other_data._limit_camera_skill)
                return false;

            fcE_Character_State state = animController.character.p_state;

            // 필살기 관련 변수 캐스팅 할때만 체크하도록...
            if (state == fcE_Character_State.Casting || state == fcE_Character_State.SkillAttack || state == fcE_Character_State.Rush)
            {
                // The state object must be an fcCharacterStateSkillBase; otherwise the method
                // falls through to false.
                fcCharacterStateSkillBase skillState = animController.character.GetState(state) as fcCharacterStateSkillBase;
                if( skillState != null )
                {
                    return skillState.p_is_critical;
                }                
            }
        }
        return false;
    }

    public void CollectPreloadAsset()
    { }
}
