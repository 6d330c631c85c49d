/*
 * Frame event that starts camera shakes through fcTimer_ShakeCamera. _Load reads the power, phase,
 * frequency and duration, plus a second phase and frequency when IsBoth is set. The public Execute
 * checks the user's shake option, the battle camera's action mode, and the parent's visibility and
 * character before the private Execute starts one shake, or two when IsBoth is set.
 */
using UnityEngine;

using SimpleJSON; // Json;

//=============================================================================================
// 01. Camera - Shake
//=============================================================================================
public class fcFrameShakeCamera : fcFrameEdit, fcFrameBase
{
    float _frameTime = 0.01f;
    public float p_frameTime
    {
        get { return _frameTime; }
        set { _frameTime = value; }
    }

    float _power = 1f;	// 흔들림의 정도
    float _phase = 1f;	//sizeup phase
    float _freq = 1f; // 흔들림의 빈도 (값이 작을수록 길게 흔들림)

    float _phaseB = 1f;	//sizedown phase
    float _freqB = 1f; // 흔들림의 빈도 (값이 작을수록 길게 흔들림)

    float _duration = 1f; // 흔들림의 지속시간
    
	bool _isBoth = false;

	bool _isHorizontal = false;

    fcBattleCamera.ActionCameraMode _action_cam_mode;
    

	public fcFrameShakeCamera(string name, JSONNode node) : base(name, node)
	{

	}

    protected override fcFrameEdit _AddChild(JSONNode node, string classType, string animName) { return null; }

    protected override bool _Load(JSONNode node)
    {
        // An empty node fails the load, and every value keeps its default of 1.
        if (IF_CONSTANT.Zero == node.Count) { return false; }

        _frameTime = node["Time"].AsFloat;
        _power = node["Power"].AsFloat;

        _phase = node["Phase"].AsFloat;
        _freq = node["Freq"].AsFloat;

        _duration = node["Duration"].AsFloat;

		_isBoth = node["IsBoth"].AsBool;

		// Without IsBoth, _phaseB and _freqB keep their default of 1 and are not used.
		if (_isBoth)
		{
			_phaseB = node["Phase_b"].AsFloat;
			_freqB = node["Freq_b"].AsFloat;
		}

		_isHorizontal = node["IsHorizontal"].AsBool;
        _action_cam_mode = (fcBattleCamera.ActionCameraMode)node["UseActionCam"].AsInt;
        return true;
    }

    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        if (false == fcUserConfig.Instance._optionInfo._is_shake_camera) { return ; }

        if (null != fcBattleManager.Instance.battleCamera)
        {
            if (false == fcBattleManager.Instance.battleCamera.CheckActionCameraMode(_action_cam_mode, parent)) { return; }
        }
            
        // A null parent shakes once the option and camera checks pass. With a parent, it must be
        // visible and belong to the player's character or a world boss.
        if (null == parent)
        {
            Execute();
        } else {
            if(!is_visible) { return; }
            fcAnimationController targetController = parent.GetComponent<fcAnimationController>();
    
            if (null == targetController) { return; }

            if (null == targetController.character) { return; }

            if(!targetController.character.isMyCharacter && !targetController.character.isWorldBoss)
            {
                return;
            }

            Execute();
        }
    }

    private void Execute()
    {
        // IsBoth starts two shakes at once, passing false for the first phase pair and true for
        // the second, and ignores _isHorizontal.
        if (_isBoth)
        {
            fcTimer_ShakeCamera.Begin(_duration, _power, _phase, _freq, false);
            fcTimer_ShakeCamera.Begin(_duration, _power, _phaseB, _freqB, true);
        }
        else
        {
            fcTimer_ShakeCamera.Begin(_duration, _power, _phase, _freq, _isHorizontal);
        }
    }

    public void EndProcess(GameObject parent) { }

    public void CollectPreloadAsset() { }
}
