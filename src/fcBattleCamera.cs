/*
 * Runs a Unity battle camera that orbits a target point at a pitch, yaw, roll and zoom distance,
 * using per-stage presets that LoadCameraValues reads from a JSON asset into static tables. Awake
 * binds the Camera and copies presets from those tables, so loading is expected to run first;
 * until then the preset array slots are null. SetCameraMode picks the preset for a mode and stage
 * type into _cameraValue_Current and computes a "return" pose from character positions. Each frame
 * Update rebuilds the position lists, recomputes the return pose, eases the current pose toward it
 * in _UpdateCamera_Return, and places the transform in _UpdateCamera_Final with terrain and
 * obstacle checks. It then hides characters near the lens and fades scenery between characters and
 * camera. Action and character-focus views skip the orbit logic and drive the transform through
 * static helpers, blended by _fadein_time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class fcBattleCamera : MonoBehaviour
{
    /// <summary>
    /// Fills every static preset table from the camera-values asset. It returns false, leaving the
    /// tables untouched, when the asset is missing or parses to an empty node; otherwise it returns
    /// true even when individual keys are absent, and each absent key leaves its entry at the
    /// defaults or fallback described below.
    /// </summary>
    public static bool LoadCameraValues()
    {
        TextAsset textAsset = fcResourceManager.Load<TextAsset>(AssetName.GameData.CAMERA_VALUES, fcE_Preload_Type.None, true);
        if (textAsset == null)
        {
            return false;
        }
        SimpleJSON.JSONNode jsonnode = SimpleJSON.JSON.Parse(textAsset.text);
        if (jsonnode == null || jsonnode.Count <= 0)
        {
            return false;
        }
        // The MoveNext preset is a single object, so when this key fails to load it keeps its
        // static initializer values.
        fcBattleCamera._loadedValue_MoveNext.LoadCameraValue(jsonnode["CameraValue_MoveNext"]);
        // Reads numbered keys _0, _1, _2 and so on until LoadCameraValue first reports failure. A
        // gap ends the list: with keys 0, 1 and 3 present, only 0 and 1 are loaded. The three
        // loops below follow the same rule, and the index into these lists is
        // worldBossData._battleCameraIndex.
        for (int i = 0; ; i++)
        {
            fcBattleCamera.CameraValue startValue = new fcBattleCamera.CameraValue(0f, 0f, 0f, 0f, Vector3.zero, 0f, Vector3.zero);
            if (!startValue.LoadCameraValue(jsonnode["CameraValue_WorldBoss_Start_" + i]))
            {
                break;
            }
            fcBattleCamera._lstLoadedValue_WorldBoss_Start.Add(startValue);
        }
        for (int j = 0; ; j++)
        {
            fcBattleCamera.CameraValue readyValue = new fcBattleCamera.CameraValue(-10f, -10f, 5f, 15f, new Vector3(-0.37f, 4f, -0.04f), 67f, Vector3.zero);
            if (!readyValue.LoadCameraValue(jsonnode["CameraValue_WorldBoss_Ready_" + j]))
            {
                break;
            }
            fcBattleCamera._lstLoadedValue_WorldBoss_Ready.Add(readyValue);
        }
        for (int k = 0; ; k++)
        {
            fcBattleCamera.CameraValue resultValue = new fcBattleCamera.CameraValue(23.3f, 24.6f, 0f, 10f, new Vector3(-3.6f, 5.82f, -6.65f), 60f, Vector3.zero);
            if (!resultValue.LoadCameraValue(jsonnode["CameraValue_WorldBoss_Result_" + k]))
            {
                break;
            }
            fcBattleCamera._lstLoadedValue_WorldBoss_Result.Add(resultValue);
        }
        for (int l = 0; ; l++)
        {
            fcBattleCamera.CameraValue battleValue = new fcBattleCamera.CameraValue(-10f, -10f, 5f, 15f, new Vector3(-0.37f, 4f, -0.04f), 67f, Vector3.zero);
            if (!battleValue.LoadCameraValue(jsonnode["CameraValue_WorldBoss_Battle_" + l]))
            {
                break;
            }
            fcBattleCamera._lstLoadedValue_WorldBoss_Battle.Add(battleValue);
        }
        // Fills the 15 per-stage slots, indexed by the integer value of StageType and keyed by the
        // enum's name, such as "CameraValue_" + name + "_Ready". Slot 0 is handled first, so every
        // later slot can fall back to it.
        for (int m = 0; m < 15; m++)
        {
            StageType stageType = (StageType)m;
            fcBattleCamera._loaded_value_ready[m] = new fcBattleCamera.CameraValue(0f, 0f, 0f, 0f, Vector3.zero, 0f, Vector3.zero);
            if (!fcBattleCamera._loaded_value_ready[m].LoadCameraValue(jsonnode["CameraValue_" + stageType + "_Ready"]))
            {
                // The fallback stores a reference to slot 0's object, not a copy. For example,
                // when stage value 3 has no Ready key, slots 3 and 0 share one object, and a
                // change to either shows in both. For slot 0 itself the fallback assigns the slot
                // to itself, keeping the freshly constructed values.
                fcBattleCamera._loaded_value_ready[m] = fcBattleCamera._loaded_value_ready[0];
            }
            fcBattleCamera._loaded_value_battle[m] = new fcBattleCamera.CameraValue(0f, 0f, 0f, 0f, Vector3.zero, 0f, Vector3.zero);
            if (!fcBattleCamera._loaded_value_battle[m].LoadCameraValue(jsonnode["CameraValue_" + stageType + "_Battle"]))
            {
                fcBattleCamera._loaded_value_battle[m] = fcBattleCamera._loaded_value_battle[0];
            }
            fcBattleCamera._loaded_value_result[m] = new fcBattleCamera.CameraValue(0f, 0f, 0f, 0f, Vector3.zero, 0f, Vector3.zero);
            if (!fcBattleCamera._loaded_value_result[m].LoadCameraValue(jsonnode["CameraValue_" + stageType + "_Result"]))
            {
                fcBattleCamera._loaded_value_result[m] = fcBattleCamera._loaded_value_result[0];
            }
        }
        // These two presets and the layer distances keep their existing values when their keys
        // fail to load, just like the MoveNext preset.
        fcBattleCamera._loadedValue_Result_CharacterFocus.LoadCameraValue(jsonnode["CameraValue_ResultCharacterFocus"]);
        fcBattleCamera._loadedValue_Result_FinalSlowMotion.LoadCameraValue(jsonnode["CameraValue_ResultFinalSlowMotion"]);
        fcBattleCamera._LoadCameraValue_LayerCullingDistance(jsonnode["CameraValue_LayerCullingDistances"]);
        return true;
    }

    /// <summary>
    /// Binds the camera, registers with the battle manager and picks the starting presets. A Camera
    /// on the same GameObject is preferred; otherwise any Camera in the scene is used. When none
    /// exists, setup stops before any preset, culling or motion-blur state is assigned.
    /// </summary>
    private void Awake()
    {
        this._camera = base.gameObject.GetComponent<Camera>();
        if (null == this._camera)
        {
            this._camera = UnityEngine.Object.FindObjectOfType<Camera>();
        }
        if (null == this._camera)
        {
            return;
        }
        this._camera_background_color = this._camera.backgroundColor;
        this._camera_transform = this._camera.transform;
        // Applies per-layer culling distances from the static table that
        // _LoadCameraValue_LayerCullingDistance fills. In Unity, a zero entry means that layer
        // uses the far clip plane.
        this._camera.layerCullDistances = fcBattleCamera._layerCullingDistances;
        this._camera.renderingPath = RenderingPath.Forward;
        // Starts with a culling mask of 0 and a black background, so nothing renders until
        // SetCameraMode enables the mask.
        this.SetCullingMask(false, false);
        // Registers this instance as the battle manager's camera, which is how other systems reach
        // the public action-view and focus methods below.
        fcSingleton<fcBattleManager>.Instance.battleCamera = this;
        // Falls back to StageType.Normal when no stage is selected. The stage type's integer value
        // indexes the three per-stage tables directly.
        StageType stageType = StageType.Normal;
        if (fcSingleton<fcBattleManager>.Instance.selectStageData != null)
        {
            stageType = fcSingleton<fcBattleManager>.Instance.selectStageData._stageType;
        }
        // These choices are provisional: SetCameraMode picks again using currentStageType each
        // time the mode changes.
        this._cameraValue_Ready = fcBattleCamera._loaded_value_ready[(int)stageType];
        this._cameraValue_Battle = fcBattleCamera._loaded_value_battle[(int)stageType];
        this._cameraValue_Result = fcBattleCamera._loaded_value_result[(int)stageType];
        this._cameraValue_MoveNext = fcBattleCamera._loadedValue_MoveNext;
        this._cameraValue_Result_CharacterFocus = fcBattleCamera._loadedValue_Result_CharacterFocus;
        this._cameraValue_Result_FinalSlowMotion = fcBattleCamera._loadedValue_Result_FinalSlowMotion;
        // The battle preset drives the first frames until a mode is set.
        this._cameraValue_Current = this._cameraValue_Battle;
        this._pitchLimit_Current = this._pitchLimit_Normal;
        // Motion blur is added disabled and turned on only for the time passed to SetMotionBlur;
        // Update counts that time down.
        this._motionBlur = base.gameObject.AddComponent<MotionBlur>();
        this._motionBlur.enabled = false;
        // ZoomLimit is a class, so this holds the same object as _zoomLimit, not a copy.
        // SetCameraMode assigns it again on each call.
        this._use_limit_zoom = this._zoomLimit;
    }

    /// <summary>
    /// _resetCurrent lets the first non-WorldBoss Ready entry in SetCameraMode snap the current
    /// pose. The field of view set here lasts only until _UpdateCamera_Final applies _currentFov.
    /// </summary>
    private void Start()
    {
        this._resetCurrent = true;
        this._camera.fieldOfView = 56f;
        // Seeds the last mouse position so the first drag frame in _UpdateInput does not measure
        // from the origin.
        this._mousePosition = Input.mousePosition;
        this._raycastHitList.Clear();
        this._hideObjectList.Clear();
        base.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Decides whether an action-camera request of the given kind may run. Common is always
    /// allowed. Action is allowed only while an action or character-focus view is active for the
    /// same object. Normal reaches the final return and is allowed in every case, because it is
    /// never equal to Action.
    /// </summary>
    public bool CheckActionCameraMode(fcBattleCamera.ActionCameraMode mode, GameObject action_object)
    {
        if (mode == fcBattleCamera.ActionCameraMode.Common)
        {
            return true;
        }
        if (this._camera_mode == fcBattleCamera.CameraMode.Battle_ActionView || this._camera_mode == fcBattleCamera.CameraMode.Battle_CharacterFocusView)
        {
            if (mode == fcBattleCamera.ActionCameraMode.Action && this.p_cam_action_object == action_object)
            {
                return true;
            }
        }
        // Reached for Normal in any mode, and for Action outside the view modes or with a
        // different object; only the Action case yields false.
        return mode != fcBattleCamera.ActionCameraMode.Action;
    }

    public fcBattleCamera.CameraMode p_camera_mode
    {
        get
        {
            return this._camera_mode;
        }
    }

    public fcCharacter p_focus_character
    {
        get
        {
            return this._focus_character;
        }
    }

    public GameObject p_cam_action_object
    {
        get
        {
            return this._cam_action_object;
        }
    }

    public fcEffectObject p_action_camera_effect
    {
        get
        {
            return this._action_camera_effect;
        }
    }

    /// <summary>
    /// Write-only. Most update paths recompute _returnPosition from character positions, so a value
    /// set here holds only until the next such computation.
    /// </summary>
    public Vector3 p_returnPosition
    {
        set
        {
            this._returnPosition = value;
        }
    }

    /// <summary>
    /// The list is cleared and rebuilt from the battle manager's characters at the start of every
    /// Update and every SetCameraMode, so an added point lasts only until then.
    /// </summary>
    public void AddCharacterPosition(Vector3 point)
    {
        this._characterPositionList.Add(point);
    }

    public void ClearCharacterPositionList()
    {
        this._characterPositionList.Clear();
    }

    /// <summary>
    /// Switches the camera mode and sets the preset, pitch limit, return speed and the starting or
    /// target pose for it. Zoom limits are reset on every call, even when the mode is unchanged.
    /// Only a different mode, or force_update, continues past the early exit.
    /// </summary>
    public void SetCameraMode(fcBattleCamera.CameraMode cameraMode, bool force_update = false)
    {
        this._use_limit_zoom = this._zoomLimit;
        if (cameraMode == this._camera_mode && !force_update)
        {
            return;
        }
        // Clears the automatic zoom-out that _UpdateCamera_Final adds, so a new mode starts from
        // the base zoom.
        this._delay_auto_zoom = 0f;
        this._current_auto_zoom = 0f;
        // The two close-up views use the cutscene culling mask. Every other mode uses the battle
        // mask and tears down any camera effect and spotlight left from a close-up.
        if (cameraMode == fcBattleCamera.CameraMode.Battle_ActionView || cameraMode == fcBattleCamera.CameraMode.Battle_CharacterFocusView)
        {
            this.SetCullingMask(true, true);
        }
        else
        {
            this.SetCullingMask(true, false);
            if (this._action_camera_effect != null)
            {
                // The effect is deactivated before Destroy so that it stops showing at once,
                // rather than at the end of the frame when Destroy takes effect.
                this._action_camera_effect.gameObject.SetActive(false);
                UnityEngine.Object.Destroy(this._action_camera_effect);
            }
            // Ends the spotlight over 0.2 seconds, unless it is already returning. The value that
            // End returns replaces the stored timer.
            if (this._timer_spotlight != null && !this._timer_spotlight._return_light)
            {
                this._timer_spotlight = fcTimer_Spotlight.End(0.2f);
            }
        }
        this._camera_mode = cameraMode;
        this._returnSpeed_Rate = 1f;
        // Rebuilds the position lists first, so the return-pose computations below see the
        // characters' current positions.
        this._RefillCharacterPositionList();
        bool snapToPose = false;
        StageType currentStageType = fcSingleton<fcBattleManager>.Instance.currentStageType;
        // Re-picks the stage presets, discarding any WorldBoss override stored by an earlier call.
        this._cameraValue_Ready = fcBattleCamera._loaded_value_ready[(int)currentStageType];
        this._cameraValue_Battle = fcBattleCamera._loaded_value_battle[(int)currentStageType];
        this._cameraValue_Result = fcBattleCamera._loaded_value_result[(int)currentStageType];
        switch (cameraMode)
        {
            case fcBattleCamera.CameraMode.Ready:
                switch (currentStageType)
                {
                    // WorldBoss Ready uses a preset chosen by the boss data's camera index, with
                    // the stage preset as fallback, and a fixed world position from the preset
                    // rather than the characters.
                    case StageType.WorldBoss:
                        {
                            fcDataInfoWorldBossData worldBossData = fcSingleton<fcBattleManager>.Instance.worldBossData;
                            if (worldBossData != null && worldBossData._battleCameraIndex < fcBattleCamera._lstLoadedValue_WorldBoss_Ready.Count)
                            {
                                this._cameraValue_Ready = (this._cameraValue_Current = fcBattleCamera._lstLoadedValue_WorldBoss_Ready[worldBossData._battleCameraIndex]);
                            }
                            else
                            {
                                this._cameraValue_Current = this._cameraValue_Ready;
                            }
                            this._pitchLimit_Current = this._pitchLimit_WorldBoss;
                            // The return pose computed here is then overwritten from the Ready
                            // preset's own position and angles.
                            this._ComputeReturnRotation(true, true);
                            this._ComputeReturnPosition_All();
                            this._returnSpeed_Rate = 3f;
                            this._camera_blend_time = 5f;
                            this._resetCurrent = false;
                            // Sets both current and return pose to the Ready preset. When a
                            // matching Start entry exists, the current pose is moved to it, so the
                            // camera begins there and eases toward the Ready pose over the
                            // 5-second blend.
                            this._currentPosition = (this._returnPosition = this._cameraValue_Ready._position);
                            this._returnRotation.Set(this._cameraValue_Ready._pitch, this._cameraValue_Ready._yaw, this._cameraValue_Ready._roll);
                            this._currentRotation = this._returnRotation;
                            this._currentZoom = (this._returnZoom = this._cameraValue_Ready._zoom);
                            this._currentFov = (this._returnFov = this._cameraValue_Ready._fov);
                            if (worldBossData != null && worldBossData._battleCameraIndex < fcBattleCamera._lstLoadedValue_WorldBoss_Start.Count)
                            {
                                fcBattleCamera.CameraValue cameraValue = fcBattleCamera._lstLoadedValue_WorldBoss_Start[worldBossData._battleCameraIndex];
                                this._currentPosition = cameraValue._position;
                                this._currentRotation.Set(cameraValue._pitch, cameraValue._yaw, cameraValue._roll);
                                this._currentZoom = cameraValue._zoom;
                                this._currentFov = cameraValue._fov;
                            }
                            // Places the transform at once, so the first rendered frame already
                            // shows the start pose instead of the previous one.
                            this._UpdateCamera_Final(false, false, false);
                            break;
                        }
                    case StageType.Outpost:
                    case StageType.Adventure:
                    case StageType.Training:
                        this._cameraValue_Current = this._cameraValue_Ready;
                        this._pitchLimit_Current = this._pitchLimit_Normal;
                        this._ComputeReturnRotation_HeroOnly();
                        this._ComputeReturnPosition_OneTeam();
                        this._returnSpeed_Rate = 4f;
                        this._camera_blend_time = 1f;
                        // Only the first Ready entry after Start snaps the pose; later entries
                        // keep the current pose and ease from it.
                        if (this._resetCurrent)
                        {
                            this._resetCurrent = false;
                            // Starts at pitch 10 and 90 degrees around from the return yaw, so the
                            // camera swings into place. For example, with a return yaw of 30 the
                            // camera starts at yaw 120 and eases back toward 30.
                            this._currentRotation = new Vector3(10f, fcUtil.Math.AdjustDegree(this._returnRotation.y + 90f), this._cameraValue_Ready._roll);
                            this._currentPosition = this._returnPosition;
                            this._currentZoom = this._returnZoom;
                        }
                        break;
                    default:
                        this._cameraValue_Current = this._cameraValue_Ready;
                        this._pitchLimit_Current = this._pitchLimit_Normal;
                        this._ComputeReturnRotation(true, true);
                        this._ComputeReturnPosition_All();
                        this._returnSpeed_Rate = 4f;
                        this._camera_blend_time = 1f;
                        // The default Ready branch also drops any focus and action targets left
                        // over from the previous battle.
                        this._focus_character = null;
                        this._cam_action_object = null;
                        this._cam_action_object_taget = null;
                        if (this._resetCurrent)
                        {
                            this._resetCurrent = false;
                            this._currentRotation = new Vector3(10f, fcUtil.Math.AdjustDegree(this._returnRotation.y + 90f), this._cameraValue_Ready._roll);
                            this._currentPosition = this._returnPosition;
                            this._currentZoom = this._returnZoom;
                        }
                        break;
                }
                break;
            case fcBattleCamera.CameraMode.Battle:
                switch (currentStageType)
                {
                    case StageType.WorldBoss:
                        {
                            fcDataInfoWorldBossData worldBossData2 = fcSingleton<fcBattleManager>.Instance.worldBossData;
                            // When the boss's camera index is out of range, this falls back to the
                            // first WorldBoss Battle entry, not to the stage preset, so at least
                            // one CameraValue_WorldBoss_Battle_ entry must have loaded.
                            this._cameraValue_Battle = (this._cameraValue_Current = ((worldBossData2 != null && worldBossData2._battleCameraIndex < fcBattleCamera._lstLoadedValue_WorldBoss_Battle.Count) ? fcBattleCamera._lstLoadedValue_WorldBoss_Battle[worldBossData2._battleCameraIndex] : fcBattleCamera._lstLoadedValue_WorldBoss_Battle[0]));
                            this._pitchLimit_Current = this._pitchLimit_WorldBoss;
                            this._returnSpeed_Rate = 2f;
                            this._camera_blend_time = 5f;
                            break;
                        }
                    case StageType.Outpost:
                    case StageType.Adventure:
                    case StageType.Training:
                        this._cameraValue_Current = this._cameraValue_Battle;
                        this._pitchLimit_Current = this._pitchLimit_Normal;
                        break;
                    default:
                        {
                            this._cameraValue_Current = this._cameraValue_Battle;
                            this._pitchLimit_Current = this._pitchLimit_Normal;
                            // Starts from the user's saved zoom, but never closer than the preset
                            // zoom. For example, a saved zoom of 6 with preset zoom 11 gives 11,
                            // and a saved zoom of 14 gives 14.
                            float userZoom = fcSingleton<fcUserConfig>.Instance._user_cam_zoom;
                            this._currentZoom = Mathf.Max(userZoom, this._cameraValue_Battle._zoom);
                            // Turns off zoom return on the shared settings object, so the user's
                            // zoom is not eased back toward the preset. The flag stays off in
                            // later modes that read _enableReturn, until MapInfoTest sets it
                            // again.
                            this._enableReturn._zoom = false;
                            break;
                        }
                }
                break;
            case fcBattleCamera.CameraMode.FinalSlowMotion:
                // WorldBoss keeps its current preset and pose here; only the return speed changes.
                if (fcSingleton<fcBattleManager>.Instance.currentStageType != StageType.WorldBoss)
                {
                    this._cameraValue_Current = this._cameraValue_Result_FinalSlowMotion;
                    this._pitchLimit_Current = this._pitchLimit_Result_CharacterFocus;
                    this._ComputeReturnRotation(true, true);
                    this._ComputeReturnPosition_All();
                }
                this._returnSpeed_Rate = 20f;
                break;
            case fcBattleCamera.CameraMode.Result:
                switch (currentStageType)
                {
                    case StageType.WorldBoss:
                        {
                            // As in Ready, the boss's camera index selects the preset when it is
                            // in range; otherwise the stage's Result preset is used.
                            fcDataInfoWorldBossData worldBossData3 = fcSingleton<fcBattleManager>.Instance.worldBossData;
                            if (worldBossData3 != null && worldBossData3._battleCameraIndex < fcBattleCamera._lstLoadedValue_WorldBoss_Result.Count)
                            {
                                this._cameraValue_Result = (this._cameraValue_Current = fcBattleCamera._lstLoadedValue_WorldBoss_Result[worldBossData3._battleCameraIndex]);
                            }
                            else
                            {
                                this._cameraValue_Current = this._cameraValue_Result;
                            }
                            this._pitchLimit_Current = this._pitchLimit_WorldBoss;
                            break;
                        }
                    case StageType.Outpost:
                    case StageType.Adventure:
                    case StageType.Training:
                        this._cameraValue_Current = this._cameraValue_Result;
                        this._pitchLimit_Current = this._pitchLimit_Normal;
                        this._ComputeReturnRotation_HeroOnly();
                        this._ComputeReturnPosition_OneTeam();
                        this._returnSpeed_Rate = 6f;
                        snapToPose = true;
                        break;
                    default:
                        this._cameraValue_Current = this._cameraValue_Result;
                        this._pitchLimit_Current = this._pitchLimit_Normal;
                        // The default Result view faces along a stage link's forward direction
                        // instead of the characters' facing; the rotation is snapped here and
                        // again by snapToPose.
                        this._ComputeReturnRotation_StageLinkGroup();
                        this._ComputeReturnPosition_OneTeam();
                        this._currentRotation = this._returnRotation;
                        this._returnSpeed_Rate = 6f;
                        snapToPose = true;
                        break;
                }
                break;
            case fcBattleCamera.CameraMode.Result_CharacterFocus:
                this._cameraValue_Current = this._cameraValue_Result_CharacterFocus;
                this._pitchLimit_Current = this._pitchLimit_Result_CharacterFocus;
                // Stores the current and return pose so that leaving focus in Update can restore
                // them with _RevertValue.
                this._SaveCurrentValue();
                this._resultCharacterIndex = 0;
                break;
            case fcBattleCamera.CameraMode.MoveNext:
                this._cameraValue_Current = this._cameraValue_MoveNext;
                this._pitchLimit_Current = this._pitchLimit_Normal;
                this._ComputeReturnRotation_HeroOnly();
                this._ComputeReturnPosition_OneTeam();
                this._returnSpeed_Rate = 3f;
                snapToPose = true;
                break;
            case fcBattleCamera.CameraMode.MapInfoTest:
                this._pitchLimit_Current = this._pitchLimit_Normal;
                // Changes the shared return flags: position keeps returning while rotation and
                // zoom stay under user control, and these flags persist into later modes.
                this._enableReturn._position = true;
                this._enableReturn._rotation = false;
                this._enableReturn._zoom = false;
                break;
        }
        // Skips easing by jumping the current pose to the freshly computed return pose.
        if (snapToPose)
        {
            this._currentRotation = this._returnRotation;
            this._currentPosition = this._returnPosition;
            this._currentZoom = this._returnZoom;
        }
    }

    /// <summary>
    /// Per-frame driver: rebuilds the position lists, resets the target zoom and field of view from
    /// the current preset, runs the motion-blur timer, then runs the pose pipeline for the active
    /// mode and stage type.
    /// </summary>
    private void Update()
    {
        this._RefillCharacterPositionList();
        // Resets the targets every frame, so when zoom return is enabled or forced the zoom eases
        // toward the preset value rather than toward an earlier target.
        this._returnZoom = this._cameraValue_Current._zoom;
        this._returnFov = this._cameraValue_Current._fov;
        // Motion blur stays on until the time set by SetMotionBlur has run out.
        this._motionBlurTime = Mathf.Max(0f, this._motionBlurTime - Time.deltaTime);
        if (this._motionBlur.enabled && this._motionBlurTime <= 0f)
        {
            this._motionBlur.enabled = false;
        }
        StageType currentStageType = fcSingleton<fcBattleManager>.Instance.currentStageType;
        switch (this._camera_mode)
        {
            // Default mode returns each channel only as far as the _enableReturn flags allow, and
            // never blends the position.
            case fcBattleCamera.CameraMode.Default:
                this._UpdateInput();
                this._ComputeReturnPosition_All();
                this._UpdateCamera_Return(false, false, false);
                this._UpdateCamera_Final(false, true, false);
                this.Update_HideCharacter();
                this._UpdateHideObject();
                break;
            case fcBattleCamera.CameraMode.Ready:
                switch (currentStageType)
                {
                    // WorldBoss follows the preset's fixed world position and angles. Rotation and
                    // zoom return are forced; position return happens only when
                    // _enableReturn._position is set. The blended position and the lack of a
                    // terrain check let the 5-second blend from SetCameraMode play out.
                    case StageType.WorldBoss:
                        this._UpdateInput();
                        this._returnPosition = this._cameraValue_Current._position;
                        this._returnRotation.Set(this._cameraValue_Current._pitch, this._cameraValue_Current._yaw, this._cameraValue_Current._roll);
                        this._UpdateCamera_Return(false, true, true);
                        this._UpdateCamera_Final(true, false, false);
                        this.Update_HideCharacter();
                        this._UpdateHideObject();
                        break;
                    case StageType.Outpost:
                    case StageType.Adventure:
                    case StageType.Training:
                        this._ComputeReturnRotation_HeroOnly();
                        this._ComputeReturnPosition_OneTeam();
                        // These stages force every channel back to the return pose, so user input
                        // has no lasting effect.
                        this._UpdateCamera_Return(true, true, true);
                        this._UpdateCamera_Final(false, true, false);
                        this.Update_HideCharacter();
                        this._UpdateHideObject();
                        break;
                    default:
                        this._ComputeReturnRotation(true, true);
                        this._ComputeReturnPosition_All();
                        this._UpdateCamera_Return(true, true, true);
                        this._UpdateCamera_Final(false, true, false);
                        this.Update_HideCharacter();
                        this._UpdateHideObject();
                        break;
                }
                break;
            // Battle uses the same per-stage routing as Ready, except that the default branch
            // gives the user free yaw and adds automatic zoom-out.
            case fcBattleCamera.CameraMode.Battle:
                switch (currentStageType)
                {
                    case StageType.WorldBoss:
                        this._UpdateInput();
                        this._returnPosition = this._cameraValue_Current._position;
                        this._returnRotation.Set(this._cameraValue_Current._pitch, this._cameraValue_Current._yaw, this._cameraValue_Current._roll);
                        this._UpdateCamera_Return(false, true, true);
                        this._UpdateCamera_Final(true, false, false);
                        this.Update_HideCharacter();
                        this._UpdateHideObject();
                        break;
                    case StageType.Outpost:
                    case StageType.Adventure:
                    case StageType.Training:
                        this._ComputeReturnRotation_HeroOnly();
                        this._ComputeReturnPosition_OneTeam();
                        this._UpdateCamera_Return(true, true, true);
                        this._UpdateCamera_Final(true, true, false);
                        this.Update_HideCharacter();
                        this._UpdateHideObject();
                        break;
                    default:
                        this._UpdateInput();
                        this._ComputeReturnPosition_All();
                        // Pitch and roll drift toward the preset while yaw stays wherever the user
                        // left it. The lerp factor is the fixed timestep, not the frame time, so
                        // the rate depends on the physics step setting.
                        this._currentRotation.x = Mathf.LerpAngle(this._currentRotation.x, this._cameraValue_Current._pitch, Time.fixedDeltaTime);
                        this._currentRotation.z = Mathf.LerpAngle(this._currentRotation.z, this._cameraValue_Current._roll, Time.fixedDeltaTime);
                        // All return flags are false here, so only the enabled _enableReturn
                        // channels and the field of view move toward their targets.
                        this._UpdateCamera_Return(false, false, false);
                        // Blends position, checks terrain and applies auto zoom, so that
                        // characters leaving the screen push the camera back.
                        this._UpdateCamera_Final(true, true, true);
                        this.Update_HideCharacter();
                        this._UpdateHideObject();
                        break;
                }
                break;
            case fcBattleCamera.CameraMode.Battle_ActionView:
                // Places the orbit pose first, then pulls the camera toward the side view by
                // _fadein_time. The time grows past 1 without limit, but Vector3.Slerp clamps its
                // factor, so values above 1 act as 1.
                if (this._cam_action_object != null && this._cam_action_object_taget != null)
                {
                    this._UpdateCamera_Final(false, true, false);
                    this._fadein_time += this._fadein_speed * Time.deltaTime;
                    fcBattleCamera.UpdateBattleCamera_SideCameraView(this._camera, this._cam_action_object.transform.position, this._cam_action_object_taget.transform.position, this._fadein_time);
                }
                else
                {
                    // Losing either the actor or its target ends the close-up and returns to
                    // Battle.
                    this.SetCameraMode(fcBattleCamera.CameraMode.Battle, false);
                }
                break;
            case fcBattleCamera.CameraMode.FinalSlowMotion:
                if (fcSingleton<fcBattleManager>.Instance.currentStageType != StageType.WorldBoss)
                {
                    this._ComputeReturnRotation(true, true);
                    this._ComputeReturnPosition_All();
                    this._UpdateCamera_Return(true, true, true);
                    this._UpdateCamera_Final(false, true, false);
                    this.Update_HideCharacter();
                    this._UpdateHideObject();
                }
                break;
            // The reverse of the action view: each frame the orbit pose is placed, then moved
            // part-way to the side view by a factor falling from 1 toward 0. At 0 the camera sits
            // at the orbit pose, and the mode switches back to Battle.
            case fcBattleCamera.CameraMode.Battle_DisableActionView:
                if (this._fadein_time > 0f && this._cam_action_object != null && this._cam_action_object_taget != null)
                {
                    this._UpdateCamera_Final(false, true, false);
                    fcBattleCamera.UpdateBattleCamera_SideCameraView(this._camera, this._cam_action_object.transform.position, this._cam_action_object_taget.transform.position, this._fadein_time);
                    this._fadein_time -= this._fadein_speed * Time.deltaTime;
                    this.Update_HideCharacter();
                }
                else
                {
                    this.SetCameraMode(fcBattleCamera.CameraMode.Battle, false);
                }
                break;
            // While focusing, the orbit pose is not placed, so each frame lerps from the previous
            // frame's position toward the front view, and the camera closes in progressively.
            case fcBattleCamera.CameraMode.Battle_CharacterFocusView:
                if (this._cam_action_object != null)
                {
                    this._fadein_time += this._fadein_speed * Time.deltaTime;
                    fcBattleCamera.UpdateBattleCamera_FrontCharacterView(this._camera, this._cam_action_object, this._marking_position, this._front_view_offset, this._front_focus_offset, this._fadein_time);
                }
                else
                {
                    this.SetCameraMode(fcBattleCamera.CameraMode.Battle, false);
                }
                break;
            // Places the orbit pose and then lerps toward the front view by a falling factor. For
            // example, at 0.5 the camera is halfway between the two, and at 0 it is at the orbit
            // pose.
            case fcBattleCamera.CameraMode.Battle_DisableCharacterFocusView:
                if (this._cam_action_object != null && this._fadein_time > 0f)
                {
                    this._UpdateCamera_Final(false, true, false);
                    this._fadein_time -= this._fadein_speed * Time.deltaTime;
                    fcBattleCamera.UpdateBattleCamera_FrontCharacterView(this._camera, this._cam_action_object, this._marking_position, this._front_view_offset, this._front_focus_offset, this._fadein_time);
                    this.Update_HideCharacter();
                }
                else
                {
                    this.SetCameraMode(fcBattleCamera.CameraMode.Battle, false);
                }
                break;
            case fcBattleCamera.CameraMode.Result:
                switch (currentStageType)
                {
                    case StageType.WorldBoss:
                        this._returnPosition = this._cameraValue_Current._position;
                        this._returnRotation.Set(this._cameraValue_Current._pitch, this._cameraValue_Current._yaw, this._cameraValue_Current._roll);
                        this._UpdateCamera_Return(false, true, true);
                        this._UpdateCamera_Final(true, false, false);
                        this.Update_HideCharacter();
                        this._UpdateHideObject();
                        break;
                    case StageType.Outpost:
                    case StageType.Adventure:
                    case StageType.Training:
                        this._ComputeReturnRotation_HeroOnly();
                        this._ComputeReturnPosition_OneTeam();
                        this._UpdateCamera_Return(true, true, true);
                        this._UpdateCamera_Final(false, true, false);
                        this.Update_HideCharacter();
                        this._UpdateHideObject();
                        break;
                    default:
                        this._ComputeReturnRotation_StageLinkGroup();
                        this._ComputeReturnPosition_OneTeam();
                        this._UpdateCamera_Return(true, true, true);
                        this._UpdateCamera_Final(false, true, false);
                        this.Update_HideCharacter();
                        this._UpdateHideObject();
                        break;
                }
                break;
            // Steps through our team's created heroes in enumeration order, one per
            // _resultCharacterFocusUpdateTime seconds, but only when the sector's clear display
            // type is PersonalView; otherwise the mode exits at once.
            case fcBattleCamera.CameraMode.Result_CharacterFocus:
                if (fcSingleton<fcStageManager>.Instance.sector._clear_display_type == fcStageSector.fcE_Clear_Display_Type.PersonalView)
                {
                    this._resultCharacterFocusTime += Time.deltaTime;
                    if (this._resultCharacterFocusUpdateTime < this._resultCharacterFocusTime)
                    {
                        this._resultCharacterIndex++;
                        this._resultCharacterFocusTime = 0f;
                    }
                    // Counts created heroes on our team until it reaches the one at
                    // _resultCharacterIndex. Each hero plays its win animation once, when focus
                    // first moves to it.
                    int heroIndex = 0;
                    using (var enumerator = fcSingleton<fcBattleManager>.Instance.p_character_list.Values.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            fcCharacter fcCharacter = enumerator.Current;
                            if (fcCharacter.isOurTeam)
                            {
                                if (fcCharacter.characterInfo.p_Character_create_type == HERO_CREATE_TYPE.Create)
                                {
                                    if (this._resultCharacterIndex <= heroIndex)
                                    {
                                        if (this._focus_character != fcCharacter)
                                        {
                                            fcCharacter.PlayWinAnimation();
                                        }
                                        this._focus_character = fcCharacter;
                                        fcSingleton<fcBattleManager>.Instance.CharacterFocusCharacterActive(fcCharacter.battleId, false);
                                        break;
                                    }
                                    heroIndex++;
                                }
                            }
                        }
                    }
                    // The focus ends when the index passes the hero count. For example, with two
                    // heroes, index 0 focuses the first and index 1 the second; index 2 walks the
                    // whole list, ends with a count of 2 and keeps the second hero; index 3 exits.
                    // The last hero is therefore held for an extra interval, about three seconds
                    // in total with the default one-second step.
                    if (heroIndex < this._resultCharacterIndex)
                    {
                        // SetCameraMode runs before _RevertValue, so the restored pre-focus pose
                        // overrides the snap that Result mode performs. Passing 0 with true
                        // reactivates the characters that focus mode had narrowed.
                        this.SetCameraMode(fcBattleCamera.CameraMode.Result, false);
                        fcSingleton<fcBattleManager>.Instance.CharacterFocusCharacterActive(0, true);
                        this._RevertValue();
                        fcBattleUIManager.instance.ShowResultUI(fcSingleton<fcBattleManager>.Instance.battleResult);
                    }
                    else
                    {
                        // The focus pose is applied directly with no easing, so the camera cuts
                        // from hero to hero.
                        this._ComputeReturn_CharacterFocus();
                        this._currentPosition = this._returnPosition;
                        this._currentRotation = this._returnRotation;
                        this._currentZoom = this._returnZoom;
                        this._currentFov = this._cameraValue_Current._fov;
                        this._UpdateCamera_Final(false, true, false);
                        this.Update_HideCharacter();
                        this._UpdateHideObject();
                    }
                }
                else
                {
                    this.SetCameraMode(fcBattleCamera.CameraMode.Result, false);
                    fcSingleton<fcBattleManager>.Instance.CharacterFocusCharacterActive(0, true);
                    this._RevertValue();
                    fcBattleUIManager.instance.ShowResultUI(fcSingleton<fcBattleManager>.Instance.battleResult);
                }
                break;
            case fcBattleCamera.CameraMode.MoveNext:
                this._ComputeReturnRotation_HeroOnly();
                this._ComputeReturnPosition_OneTeam();
                this._UpdateCamera_Return(true, true, true);
                this._UpdateCamera_Final(false, true, false);
                this.Update_HideCharacter();
                this._UpdateHideObject();
                break;
            // MapInfoTest eases the values but then snaps the position to the character center
            // every frame.
            case fcBattleCamera.CameraMode.MapInfoTest:
                this._UpdateInput();
                this._ComputeReturnPosition_All();
                this._UpdateCamera_Return(false, false, false);
                this._currentPosition = this._returnPosition;
                this._UpdateCamera_Final(false, true, false);
                this.Update_HideCharacter();
                this._UpdateHideObject();
                break;
        }
    }

    /// <summary>
    /// Rebuilds the position lists from live characters whose create type is Create, split by team,
    /// and averages each team's facing direction. Every mode's return pose depends on these lists,
    /// so it runs at the start of every Update and SetCameraMode.
    /// </summary>
    private void _RefillCharacterPositionList()
    {
        this._characterPositionList.Clear();
        this._heroPositionList.Clear();
        this._enemyPositionList.Clear();
        this._heroesDirectionAverage = Vector3.zero;
        this._enemiesDirectionAverage = Vector3.zero;
        int heroCount = 0;
        int enemyCount = 0;
        using (var enumerator = fcSingleton<fcBattleManager>.Instance.p_character_list.Values.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                fcCharacter fcCharacter = enumerator.Current;
                if (fcCharacter.isLive)
                {
                    if (fcCharacter.characterInfo.p_Character_create_type == HERO_CREATE_TYPE.Create)
                    {
                        if (fcCharacter.isOurTeam)
                        {
                            this._heroesDirectionAverage += fcCharacter.characterDirection;
                            heroCount++;
                        }
                        else
                        {
                            this._enemiesDirectionAverage += fcCharacter.characterDirection;
                            enemyCount++;
                        }
                        this._characterPositionList.Add(fcCharacter.p_position);
                        (fcCharacter.isOurTeam ? this._heroPositionList : this._enemyPositionList).Add(fcCharacter.p_position);
                    }
                }
            }
        }
        // The facing average is flattened and normalized. For example, two heroes facing (1,0,0)
        // and (0,0,1) sum to (1,0,1), which normalizes to about (0.707,0,0.707). Facings that
        // cancel out normalize to the zero vector, as Unity's Normalize does for very small
        // vectors. A team with no members gets Vector3.forward.
        if (0 < heroCount)
        {
            this._heroesDirectionAverage.y = 0f;
            this._heroesDirectionAverage.Normalize();
        }
        else
        {
            this._heroesDirectionAverage = Vector3.forward;
        }
        if (0 < enemyCount)
        {
            this._enemiesDirectionAverage.y = 0f;
            this._enemiesDirectionAverage.Normalize();
        }
        else
        {
            this._enemiesDirectionAverage = Vector3.forward;
        }
    }

    /// <summary>
    /// Centers on every tracked character. With an empty list the previous return position is kept.
    /// </summary>
    private void _ComputeReturnPosition_All()
    {
        if (0 < this._characterPositionList.Count)
        {
            this._returnPosition = fcUtil.Math.GetPointsCenter(this._characterPositionList);
        }
    }

    /// <summary>
    /// Prefers our team's center, then the enemies' center; with neither, the previous return
    /// position is kept.
    /// </summary>
    private void _ComputeReturnPosition_OneTeam()
    {
        if (0 < this._heroPositionList.Count)
        {
            this._returnPosition = fcUtil.Math.GetPointsCenter(this._heroPositionList);
        }
        else if (0 < this._enemyPositionList.Count)
        {
            this._returnPosition = fcUtil.Math.GetPointsCenter(this._enemyPositionList);
        }
    }

    /// <summary>
    /// Aims the camera's return yaw along the line from the hero center to the enemy center, offset
    /// by the preset yaw. Pitch and roll come straight from the preset. When either team is empty,
    /// the heroes' average facing is used instead.
    /// </summary>
    private void _ComputeReturnRotation(bool ignoreDistance, bool ignoreCurrentAngle)
    {
        if (this._enemyPositionList.Count <= 0 || this._heroPositionList.Count <= 0)
        {
            this._returnRotation = new Vector3(this._cameraValue_Current._pitch, fcUtil.Math.AdjustDegree(fcUtil.Math.GetYawAngle(this._heroesDirectionAverage) + this._cameraValue_Current._yaw), this._cameraValue_Current._roll);
            return;
        }
        this._heroesPositionCenter = fcUtil.Math.GetPointsCenter(this._heroPositionList);
        this._enemiesPositionCenter = fcUtil.Math.GetPointsCenter(this._enemyPositionList);
        Vector3 vector = this._enemiesPositionCenter - this._heroesPositionCenter;
        float magnitude = vector.magnitude;
        // With ignoreDistance false, centers within 2.5 units of each other leave the previous
        // return rotation in place, since the direction between nearby points is unstable.
        if (!ignoreDistance && magnitude <= 2.5f)
        {
            return;
        }
        Vector3 dir = Vector3.Normalize(vector);
        float yaw = fcUtil.Math.AdjustDegree(fcUtil.Math.GetYawAngle(dir) + this._cameraValue_Current._yaw);
        if (ignoreCurrentAngle)
        {
            this._returnRotation = new Vector3(this._cameraValue_Current._pitch, yaw, this._cameraValue_Current._roll);
            return;
        }
        // With ignoreCurrentAngle false, the yaw or its opposite is chosen, whichever is nearer
        // the current yaw. For example, with yaw 10 and current yaw 170, the opposite 190 is 20
        // degrees away and 10 is 160 degrees away, so 190 is used.
        float oppositeYaw = yaw + 180f;
        if (Mathf.Abs(Mathf.DeltaAngle(this._currentRotation.y, oppositeYaw)) < Mathf.Abs(Mathf.DeltaAngle(this._currentRotation.y, yaw)))
        {
            this._returnRotation = new Vector3(this._cameraValue_Current._pitch, fcUtil.Math.AdjustDegree(oppositeYaw), this._cameraValue_Current._roll);
        }
        else
        {
            this._returnRotation = new Vector3(this._cameraValue_Current._pitch, yaw, this._cameraValue_Current._roll);
        }
    }

    /// <summary>
    /// Uses the heroes' average facing, falling back to the enemies' facing and then to
    /// Vector3.forward, plus the preset angles.
    /// </summary>
    private void _ComputeReturnRotation_HeroOnly()
    {
        Vector3 dir = (0 < this._heroPositionList.Count) ? this._heroesDirectionAverage : ((0 < this._enemyPositionList.Count) ? this._enemiesDirectionAverage : Vector3.forward);
        this._returnRotation = new Vector3(this._cameraValue_Current._pitch, fcUtil.Math.AdjustDegree(fcUtil.Math.GetYawAngle(dir) + this._cameraValue_Current._yaw), this._cameraValue_Current._roll);
    }

    /// <summary>
    /// Takes the forward of the first link in the last link group of the current sector. With no
    /// groups the direction stays zero before the yaw is taken.
    /// </summary>
    private void _ComputeReturnRotation_StageLinkGroup()
    {
        Vector3 dir = Vector3.zero;
        foreach (fcStageLinkGroup fcStageLinkGroup in fcSingleton<fcStageManager>.Instance.sector._linkGroupList)
        {
            dir = fcStageLinkGroup._linkList[0]._forward;
        }
        dir.y = 0f;
        dir.Normalize();
        this._returnRotation = new Vector3(this._cameraValue_Current._pitch, fcUtil.Math.AdjustDegree(fcUtil.Math.GetYawAngle(dir) + this._cameraValue_Current._yaw), this._cameraValue_Current._roll);
        // Adds a slow yaw sway from -5 to +5 degrees over a 20-second cycle. For example, at a
        // time of 3 seconds PingPong gives 3, so the offset is -2; at 13 seconds it gives 7, so
        // the offset is +2.
        this._returnRotation.y += Mathf.PingPong(Time.time, 10f) - 5f;
    }

    /// <summary>
    /// Projects every tracked position to the screen and takes their bounding box. A box reaching
    /// past the outer margin rect moves the return zoom toward _returnZoomLimit._max; a box fully
    /// inside the inner rect moves it toward _returnZoomLimit._min; anything between holds the
    /// current zoom.
    /// </summary>
    private void _ComputeReturnZoom()
    {
        if (this._characterPositionList.Count <= 0)
        {
            return;
        }
        this._autoZoomState = fcBattleCamera.AutoZoomState.None;
        Vector3 screenMin = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
        Vector3 screenMax = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
        Vector3 screenPos = Vector3.zero;
        foreach (Vector3 worldPos in this._characterPositionList)
        {
            screenPos = this._camera.WorldToScreenPoint(worldPos);
            screenMin = Vector3.Min(screenMin, screenPos);
            screenMax = Vector3.Max(screenMax, screenPos);
        }
        // Margins are fractions of the screen size. For example, on a 1000-pixel-wide screen the
        // inner rate 0.1 spans x 100 to 900, and the outer rate 0.01 spans x 10 to 990.
        // Rect.Contains with a Vector3 tests only x and y.
        Rect innerRect = new Rect((float)Screen.width * this._screenMarginRate._inner, (float)Screen.height * this._screenMarginRate._inner, (float)Screen.width - (float)Screen.width * this._screenMarginRate._inner * 2f, (float)Screen.height - (float)Screen.height * this._screenMarginRate._inner * 2f);
        Rect outerRect = new Rect((float)Screen.width * this._screenMarginRate._outer, (float)Screen.height * this._screenMarginRate._outer, (float)Screen.width - (float)Screen.width * this._screenMarginRate._outer * 2f, (float)Screen.height - (float)Screen.height * this._screenMarginRate._outer * 2f);
        if (!outerRect.Contains(screenMin) || !outerRect.Contains(screenMax))
        {
            this._autoZoomState = fcBattleCamera.AutoZoomState.ZoomOut;
        }
        else if (innerRect.Contains(screenMin) && innerRect.Contains(screenMax))
        {
            this._autoZoomState = fcBattleCamera.AutoZoomState.ZoomIn;
        }
        switch (this._autoZoomState)
        {
            case fcBattleCamera.AutoZoomState.None:
                this._returnZoom = this._currentZoom;
                break;
            case fcBattleCamera.AutoZoomState.ZoomIn:
                this._returnZoom = Mathf.MoveTowards(this._returnZoom, this._returnZoomLimit._min, Time.deltaTime * this._returnSpeed._zoom);
                break;
            case fcBattleCamera.AutoZoomState.ZoomOut:
                this._returnZoom = Mathf.MoveTowards(this._returnZoom, this._returnZoomLimit._max, Time.deltaTime * this._returnSpeed._zoom);
                break;
        }
        this._returnZoom = Mathf.Clamp(this._returnZoom, this._returnZoomLimit._min, this._returnZoomLimit._max);
    }

    /// <summary>
    /// Targets the focused character's position with a yaw taken from its forward plus the preset
    /// yaw. With no focus character, only the zoom is updated and the position and rotation keep
    /// their previous values.
    /// </summary>
    private void _ComputeReturn_CharacterFocus()
    {
        Vector3 dir = Vector3.forward;
        if (this._focus_character != null)
        {
            this._returnPosition = this._focus_character.p_position;
            dir = this._focus_character.p_transform.forward;
            this._returnRotation = new Vector3(this._cameraValue_Current._pitch, fcUtil.Math.AdjustDegree(fcUtil.Math.GetYawAngle(dir) + this._cameraValue_Current._yaw), this._cameraValue_Current._roll);
        }
        this._returnZoom = this._cameraValue_Current._zoom;
    }

    /// <summary>
    /// Reports whether every tracked character projects inside the screen less a margin of 10% of
    /// the width and 1% of the height. For example, at 1920 by 1080, x must stay between 192 and
    /// 1728 and y between 10.8 and 1069.2. An empty list counts as all in view.
    /// </summary>
    private bool IsInViewAllCharacter()
    {
        if (this._characterPositionList.Count <= 0)
        {
            return true;
        }
        float marginX = (float)Screen.width * 0.1f;
        float marginY = (float)Screen.height * 0.01f;
        for (int i = 0; i < this._characterPositionList.Count; i++)
        {
            Vector3 vector = this._camera.WorldToScreenPoint(this._characterPositionList[i]);
            if (vector.x - marginX < 0f || vector.x + marginX > (float)Screen.width || vector.y - marginY < 0f || vector.y + marginY > (float)Screen.height)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Mouse input is read only when there are no touches. Both the mouse and the one-finger drag
    /// turn in the same direction: up moves pitch one way, right changes yaw, and pitch is clamped
    /// to the current limit.
    /// </summary>
    private void _UpdateInput()
    {
        int touchCount = Input.touchCount;
        if (touchCount == 0)
        {
            Vector3 mousePosition = Input.mousePosition;
            if (Input.GetMouseButton(0))
            {
                Vector2 vector = this._mousePosition - new Vector2(mousePosition.x, mousePosition.y);
                this._currentRotation.x += vector.y * this._inputSpeed._rotation;
                this._currentRotation.y -= vector.x * this._inputSpeed._rotation;
                this._currentRotation.x = Mathf.Clamp(this._currentRotation.x, this._pitchLimit_Current._min, this._pitchLimit_Current._max);
                this._currentRotation.y = fcUtil.Math.AdjustDegree(this._currentRotation.y);
            }
            // Updates the last position even when no button is held, so a new press does not jump
            // by the distance moved since the previous drag.
            this._mousePosition = mousePosition;
            if (Input.mouseScrollDelta.y != 0f)
            {
                // Folds the automatic zoom-out into the base zoom before applying the wheel, so
                // the view does not jump when auto zoom resets. For example, base 10, auto 2 and
                // one wheel notch up give 12 - 1 = 11. The result is also saved as the user's
                // preferred zoom.
                this._currentZoom += this._current_auto_zoom;
                this._currentZoom += -Input.mouseScrollDelta.y;
                this._currentZoom = Mathf.Clamp(this._currentZoom, this._use_limit_zoom._min, this._use_limit_zoom._max);
                fcSingleton<fcUserConfig>.Instance._user_cam_zoom = this._currentZoom;
                // Starts the zoom return delay, so the user's zoom is held before any return
                // easing resumes.
                this._returnDelay_Zoom = this._returnDelay._zoom;
                this._current_auto_zoom = 0f;
            }
        }
        else
        {
            if (touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
                this._currentRotation.x = Mathf.Clamp(this._currentRotation.x - deltaPosition.y * this._inputSpeed._rotation, this._pitchLimit_Current._min, this._pitchLimit_Current._max);
                this._currentRotation.y = fcUtil.Math.AdjustDegree(this._currentRotation.y + deltaPosition.x * this._inputSpeed._rotation);
                // Any touch rotation cancels the remaining position blend, so the camera follows
                // the finger at once.
                this._camera_blend_time = 0f;
                return;
            }
            // Pinching in increases the zoom distance. For example, fingers moving from 300 to 200
            // pixels apart with zoom speed 0.3 add (300 - 200) × 0.1 × 0.3 = 3.
            if (2 <= touchCount && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved))
            {
                Touch touch = Input.GetTouch(0);
                Touch touch2 = Input.GetTouch(1);
                Vector2 previousPosition = touch.position - touch.deltaPosition;
                Vector2 previousPosition2 = touch2.position - touch2.deltaPosition;
                float magnitude = (previousPosition - previousPosition2).magnitude;
                float magnitude2 = (touch.position - touch2.position).magnitude;
                magnitude2 = (magnitude - magnitude2) * 0.1f * this._inputSpeed._zoom;
                this._currentZoom += this._current_auto_zoom;
                this._currentZoom += magnitude2;
                this._currentZoom = Mathf.Clamp(this._currentZoom, this._use_limit_zoom._min, this._use_limit_zoom._max);
                fcSingleton<fcUserConfig>.Instance._user_cam_zoom = this._currentZoom;
                // Also sets the sphere-cast zoom and the return zoom directly, so neither eases
                // the pinch back.
                this._hitedZoom = (this._returnZoom = this._currentZoom);
                this._returnDelay_Zoom = this._returnDelay._zoom;
                this._current_auto_zoom = 0f;
                this._camera_blend_time = 0f;
            }
        }
    }

    /// <summary>
    /// Eases the current pose toward the return pose. Each channel moves when it is forced by the
    /// caller or enabled in _enableReturn, and only once its delay has run out. The step is the
    /// frame time times _returnSpeed_Rate times the channel speed. For example, at 0.016 s per
    /// frame, a rate of 4 and a position speed of 5, the position covers 32% of the remaining gap
    /// per frame. Lerp clamps its factor, so a step above 1 snaps.
    /// </summary>
    private void _UpdateCamera_Return(bool isForceReturnPosition, bool isForceReturnRotation, bool isForceReturnZoom)
    {
        float returnStep = Time.deltaTime * this._returnSpeed_Rate;
        if (0f < this._returnDelay_Position)
        {
            this._returnDelay_Position -= Time.deltaTime;
        }
        if ((isForceReturnPosition || this._enableReturn._position) && this._returnDelay_Position <= 0f)
        {
            this._currentPosition = Vector3.Lerp(this._currentPosition, this._returnPosition, this._returnSpeed._position * returnStep);
        }
        if (0f < this._returnDelay_Rotation)
        {
            this._returnDelay_Rotation -= Time.deltaTime;
        }
        if ((isForceReturnRotation || this._enableReturn._rotation) && this._returnDelay_Rotation <= 0f)
        {
            float t = this._returnSpeed._rotation * returnStep;
            // Both yaws are normalized before LerpAngle, which takes the shortest way around, so
            // the camera does not spin the long way past 0/360.
            this._currentRotation.y = fcUtil.Math.AdjustDegree(this._currentRotation.y);
            this._returnRotation.y = fcUtil.Math.AdjustDegree(this._returnRotation.y);
            this._currentRotation.x = Mathf.LerpAngle(this._currentRotation.x, this._returnRotation.x, t);
            this._currentRotation.y = Mathf.LerpAngle(this._currentRotation.y, this._returnRotation.y, t);
            this._currentRotation.z = Mathf.LerpAngle(this._currentRotation.z, this._returnRotation.z, t);
        }
        if (0f < this._returnDelay_Zoom)
        {
            this._returnDelay_Zoom -= Time.deltaTime;
        }
        if ((isForceReturnZoom || this._enableReturn._zoom) && this._returnDelay_Zoom <= 0f)
        {
            this._currentZoom = Mathf.Lerp(this._currentZoom, this._returnZoom, this._returnSpeed._zoom * returnStep);
        }
        // The field of view is always eased, regardless of the return flags or delays.
        this._currentFov = Mathf.Lerp(this._currentFov, this._returnFov, returnStep);
    }

    /// <summary>
    /// Turns the current pose into the transform: clamps the angles and zoom, adds automatic
    /// zoom-out, offsets the look target, pulls the camera back along the view direction, adjusts
    /// for terrain and obstacles, and applies the rotation and field of view.
    /// </summary>
    private void _UpdateCamera_Final(bool blend_position = false, bool check_terrain = true, bool auto_zoom = false)
    {
        this._currentRotation.x = Mathf.Clamp(this._currentRotation.x, this._pitchLimit_Current._min, this._pitchLimit_Current._max);
        this._currentRotation.y = fcUtil.Math.AdjustDegree(this._currentRotation.y);
        this._currentZoom = Mathf.Clamp(this._currentZoom, this._use_limit_zoom._min, this._use_limit_zoom._max);
        float finalZoom = this._currentZoom;
        // Auto zoom runs only after any position blend and zoom return delay have finished. It
        // grows 4 units per second while any character is off-screen and shrinks 1 unit per second
        // when all are in view and _delay_auto_zoom is at most 2. It is clamped so that base plus
        // auto never exceeds the maximum zoom: for example, base 16 with maximum 20 caps it at 4.
        if (auto_zoom && this._camera_blend_time <= 0f && this._returnDelay_Zoom <= 0f)
        {
            if (!this.IsInViewAllCharacter())
            {
                this._delay_auto_zoom = 2f;
                this._current_auto_zoom += 4f * Time.deltaTime;
            }
            else if (this._delay_auto_zoom <= 2f)
            {
                this._current_auto_zoom -= 1f * Time.deltaTime;
            }
            this._delay_auto_zoom -= Time.deltaTime;
            this._current_auto_zoom = Mathf.Clamp(this._current_auto_zoom, 0f, this._use_limit_zoom._max - this._currentZoom);
            finalZoom = this._currentZoom + this._current_auto_zoom;
        }
        // Roll is applied by rotating the up vector about the view direction, instead of through
        // the Euler rotation.
        this._camera_dir = Quaternion.Euler(this._currentRotation) * Vector3.forward;
        this._camera_dir.Normalize();
        Vector3 upwards = Quaternion.AngleAxis(this._currentRotation.z, this._camera_dir) * Vector3.up;
        this._camera_target = this._currentPosition;
        // The offset uses the previous frame's camera right and forward, flattened to the ground
        // plane, so the offset stays level whatever the pitch. The y offset is applied in world
        // space.
        Vector3 flatRight = this._camera_transform.right;
        flatRight.y = 0f;
        flatRight.Normalize();
        Vector3 flatForward = this._camera_transform.forward;
        flatForward.y = 0f;
        flatForward.Normalize();
        this._camera_target += flatRight * this._cameraValue_Current._offset.x;
        this._camera_target.y += this._cameraValue_Current._offset.y;
        this._camera_target += flatForward * this._cameraValue_Current._offset.z;
        Vector3 cameraPosition = this._camera_target - this._camera_dir * finalZoom;
        if (check_terrain)
        {
            // Casts down from 10 units above the candidate position for 11 units, so ground up to
            // 1 unit below the candidate counts. On a hit, the view direction is re-aimed so the
            // camera lies on the line from the target toward 1 unit above the hit point.
            if (Physics.Raycast(cameraPosition + Vector3.up * 10f, Vector3.down, out this._raycastHit, 11f, fcLayer.p_pick_terrain))
            {
                this._camera_dir = -(this._raycastHit.point + Vector3.up - this._camera_target).normalized;
            }
            // A 0.25-radius sphere cast from the target back toward the camera finds obstacles.
            // The used distance moves toward a hit four times faster than it eases back out to the
            // full zoom, so the camera pulls in quickly and returns gently.
            if (Physics.SphereCast(this._camera_target, 0.25f, -this._camera_dir, out this._raycastHit, finalZoom, fcLayer.p_mask_cameraHitZoomAdjust))
            {
                this._hitedZoom = Mathf.Lerp(this._hitedZoom, this._raycastHit.distance, Time.fixedDeltaTime * 8f);
            }
            else
            {
                this._hitedZoom = Mathf.Lerp(this._hitedZoom, finalZoom, Time.fixedDeltaTime * 2f);
            }
            cameraPosition = this._camera_target - this._camera_dir * this._hitedZoom;
        }
        // While a blend is active, the position lerps with a fixed-step factor and the blend timer
        // counts down by the fixed step; otherwise the camera is placed exactly. Rotation is never
        // blended.
        if (blend_position && 0f < this._camera_blend_time)
        {
            this._camera_transform.position = Vector3.Lerp(this._camera_transform.position, cameraPosition, Time.fixedDeltaTime * 2f);
            this._camera_blend_time -= Time.fixedDeltaTime;
        }
        else
        {
            this._camera_transform.position = cameraPosition;
        }
        this._camera_transform.localRotation = Quaternion.LookRotation(this._camera_dir, upwards);
        this._camera.fieldOfView = this._currentFov;
    }

    /// <summary>
    /// Starts the hide timer for every character collider within 0.5 units of the lens. The focus
    /// character, colliders tagged as no-hide, and the action object or its direct children are
    /// exempt. It runs every frame, so characters are re-hidden as long as they stay close.
    /// </summary>
    private void Update_HideCharacter()
    {
        Collider[] colliders = Physics.OverlapSphere(this._camera_transform.position, 0.5f, fcLayer.p_mask_character_all);
        if (colliders != null)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                Collider collider = colliders[i];
                if ((this._focus_character != null && collider.gameObject == this._focus_character.characterObject) || collider.CompareTag(fcLayer.p_tag_no_hide_character))
                {
                    continue;
                }
                if (this._cam_action_object != null && (collider.gameObject == this._cam_action_object || collider.transform.parent == this._cam_action_object.transform))
                {
                    continue;
                }
                fcTimer_CharacterHide.Begin(collider.gameObject);
            }
        }
    }

    /// <summary>
    /// The action-view variant hides colliders within a 1-unit capsule spanning the camera and the
    /// action object, with the same exemptions apart from the focus character.
    /// </summary>
    private void Update_HideCharacter_ActionCam()
    {
        if (this._cam_action_object == null)
        {
            return;
        }
        Collider[] colliders = Physics.OverlapCapsule(this._camera_transform.position, this._cam_action_object.transform.position, 1f, fcLayer.p_mask_character_all);
        if (colliders != null)
        {
            int i = 0;
            while (i < colliders.Length)
            {
                Collider collider = colliders[i];
                if (!(collider.gameObject == this._cam_action_object) && !(collider.transform.parent == this._cam_action_object.transform))
                {
                    if (!collider.CompareTag(fcLayer.p_tag_no_hide_character))
                    {
                        fcTimer_CharacterHide.Begin(collider.gameObject);
                    }
                }
                i++;
            }
        }
    }

    /// <summary>
    /// Fades scenery that blocks the view. A ray is cast from each tracked character toward the
    /// camera, reaching 3 units past it, so objects just behind the lens also count. Hit objects
    /// fade to 0.3 alpha with their particles stopped, and objects no longer hit fade back to full
    /// alpha with their particles playing again.
    /// </summary>
    private void _UpdateHideObject()
    {
        this._raycastHitList.Clear();
        Vector3 toCamera = Vector3.zero;
        foreach (Vector3 from in this._characterPositionList)
        {
            toCamera = this._camera_transform.position - from;
            float magnitude = toCamera.magnitude;
            this._raycastHitList.AddRange(Physics.RaycastAll(from, toCamera.normalized, magnitude + 3f, fcLayer.p_mask_cameraHitObjectHide));
        }
        bool stillHit = false;
        // _hideObjectList holds the objects currently faded; each one that no hit matched this
        // frame is restored and removed.
        for (int i = 0; i < this._hideObjectList.Count; i++)
        {
            stillHit = false;
            foreach (RaycastHit raycastHit in this._raycastHitList)
            {
                if (this._hideObjectList[i] == raycastHit.transform.gameObject)
                {
                    stillHit = true;
                }
            }
            if (!stillHit)
            {
                Transform transform = this._hideObjectList[i].transform;
                Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
                foreach (Renderer renderer in renderers)
                {
                    fcTimer_ObjectAlpha.Begin(renderer.gameObject, 1f, true, false);
                }
                ParticleSystem[] particleSystems = transform.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem particleSystem in particleSystems)
                {
                    particleSystem.Play();
                }
                fcTimer_ObjectAlpha.Begin(this._hideObjectList[i], 1f, true, false);
                this._hideObjectList.Remove(this._hideObjectList[i]);
                // Stepping the index back after the removal keeps the element that shifted into
                // this slot from being skipped.
                i--;
            }
        }
        foreach (RaycastHit raycastHit2 in this._raycastHitList)
        {
            // The list check also stops an object hit by several rays in one frame from being
            // faded twice.
            if (!this._hideObjectList.Contains(raycastHit2.transform.gameObject))
            {
                Transform hitTransform = raycastHit2.transform;
                Renderer[] hitRenderers = hitTransform.GetComponentsInChildren<Renderer>();
                foreach (Renderer renderer2 in hitRenderers)
                {
                    fcTimer_ObjectAlpha.Begin(renderer2.gameObject, 0.3f, false, false);
                }
                ParticleSystem[] hitParticleSystems = hitTransform.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem particleSystem2 in hitParticleSystems)
                {
                    particleSystem2.Stop();
                }
                fcTimer_ObjectAlpha.Begin(hitTransform.gameObject, 0.3f, false, false);
                this._hideObjectList.Add(hitTransform.gameObject);
            }
        }
    }

    /// <summary>
    /// Places a camera for a close-up of one object. Both the view point and the focus point are
    /// offset from the effect marker for the given position, or from the object when it has no such
    /// marker, along the object's own forward, up and right axes. The camera lerps toward the view
    /// point by delta and then looks straight at the focus point; the field of view lerps toward
    /// 60. A delta of 1 snaps.
    /// </summary>
    public static void UpdateBattleCamera_FrontCharacterView(Camera cam, GameObject taget_object, fcEffectMarker.eMarkingPosition marking_position, Vector3 offset_pos, Vector3 offset_focus, float delta)
    {
        fcEffectMarker effectMarker = fcEffectMarker.GetEffectMarker(taget_object, marking_position);
        Transform transform = (effectMarker ? effectMarker.transform : taget_object.transform);
        Vector3 position = transform.position;
        position += taget_object.transform.forward * offset_pos.z;
        position += taget_object.transform.up * offset_pos.y;
        position += taget_object.transform.right * offset_pos.x;
        Vector3 focusPosition = transform.position;
        focusPosition += taget_object.transform.forward * offset_focus.z;
        focusPosition += taget_object.transform.up * offset_focus.y;
        focusPosition += taget_object.transform.right * offset_focus.x;
        cam.transform.position = Vector3.Lerp(cam.transform.position, position, delta);
        cam.transform.forward = (focusPosition - cam.transform.position).normalized;
        cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 60f, delta);
    }

    /// <summary>
    /// Frames two points from the side. The camera is set back half the distance plus 1 unit behind
    /// the first point, out to the side by half the distance, and up by half the distance plus 2.
    /// For example, with the hero at the origin and the target at (0,0,10), the half distance is 5
    /// and the side is (1,0,0) or its opposite, giving (5,7,-6) or (-5,7,-6).
    /// </summary>
    public static void UpdateBattleCamera_SideCameraView(Camera cam, Vector3 pos_hero, Vector3 pos_taget, float delta)
    {
        float halfDistance = Vector3.Distance(pos_hero, pos_taget) * 0.5f;
        Vector3 direction = (pos_taget - pos_hero).normalized;
        Vector3 side = Vector3.Cross(direction, Vector3.down);
        // Flips the side so that it points against the camera's current facing, which keeps the
        // camera on the side it already views from instead of crossing the line between the two
        // points.
        if (Vector3.Dot(cam.transform.forward, side) > 0f)
        {
            side = -side;
        }
        Vector3 midpoint = pos_hero + direction * halfDistance;
        Vector3 position = pos_hero - (direction * halfDistance + direction * 1f);
        position += side * halfDistance;
        position.y += halfDistance + 2f;
        // Vector3.Slerp clamps delta to the range 0 to 1, so growing fade times above 1 hold the
        // final framing.
        cam.transform.position = Vector3.Slerp(cam.transform.position, position, delta);
        cam.transform.forward = Vector3.Slerp(cam.transform.forward, (midpoint - cam.transform.position).normalized, delta);
    }

    /// <summary>
    /// Stores the current and return pose before a character focus. _RevertValue restores it when
    /// the focus ends. The sphere-cast distance is set to the focus preset zoom, so the close-up
    /// starts at full distance.
    /// </summary>
    private void _SaveCurrentValue()
    {
        this._lastCurrentPosition = this._currentPosition;
        this._lastCurrentRotation = this._currentRotation;
        this._lastCurrentZoom = this._currentZoom;
        this._lastReturnFov = this._currentFov;
        this._lastReturnPosition = this._returnPosition;
        this._lastReturnRotation = this._returnRotation;
        this._lastReturnZoom = this._returnZoom;
        this._lastReturnFov = this._returnFov;
        this._hitedZoom = this._cameraValue_Current._zoom;
    }

    /// <summary>
    /// Restores the pose stored by _SaveCurrentValue, snapping the sphere-cast distance to the
    /// restored zoom so the camera does not slide back out.
    /// </summary>
    private void _RevertValue()
    {
        this._currentPosition = this._lastCurrentPosition;
        this._currentRotation = this._lastCurrentRotation;
        this._currentZoom = this._lastCurrentZoom;
        this._currentFov = this._lastReturnFov;
        this._hitedZoom = this._currentZoom;
        this._returnPosition = this._lastReturnPosition;
        this._returnRotation = this._lastReturnRotation;
        this._returnZoom = this._lastReturnZoom;
        this._returnFov = this._lastReturnFov;
    }

    /// <summary>
    /// Enables the blur for the given number of seconds; Update disables it once the countdown
    /// reaches zero.
    /// </summary>
    public void SetMotionBlur(float time)
    {
        this._motionBlurTime = time;
        this._motionBlur.enabled = true;
    }

    /// <summary>
    /// Only records the actor and target for a later Start_ActionView; the mode does not change
    /// here. Requests are ignored when the action camera option is off, the actor is null or
    /// targets itself, or a disable-action or focus view is running. The fade restarts from 0 at
    /// speed 3.
    /// </summary>
    public void SetBattle_ActionView(GameObject character, GameObject taget, float lifetime)
    {
        if (!fcSingleton<fcUserConfig>.Instance._optionInfo._use_action_camera)
        {
            return;
        }
        if (character == null || character == taget)
        {
            return;
        }
        if (this._camera_mode == fcBattleCamera.CameraMode.Battle_DisableActionView || this._camera_mode == fcBattleCamera.CameraMode.Battle_CharacterFocusView)
        {
            return;
        }
        this._cam_action_object = character;
        this._cam_action_object_taget = taget;
        this._fadein_time = 0f;
        this._fadein_speed = 3f;
    }

    /// <summary>
    /// Enters the action view only from Battle mode, and only for the actor recorded by
    /// SetBattle_ActionView while it still has a target. A spotlight is started on the pair.
    /// </summary>
    public void Start_ActionView(GameObject action_object, float speed)
    {
        if (!fcSingleton<fcUserConfig>.Instance._optionInfo._use_action_camera)
        {
            return;
        }
        if (this._camera_mode != fcBattleCamera.CameraMode.Battle || this._cam_action_object != action_object || this._cam_action_object_taget == null)
        {
            return;
        }
        this._fadein_speed = speed;
        this.SetCameraMode(fcBattleCamera.CameraMode.Battle_ActionView, false);
        this._timer_spotlight = fcTimer_Spotlight.Begin(this._cam_action_object, this._cam_action_object_taget, 0.2f);
    }

    /// <summary>
    /// Begins the fade-out only when this actor's action view is active and its target still
    /// exists. The fade starts at 1 and decreases by speed per second in Update.
    /// </summary>
    public void Disable_ActionView(GameObject action_object, float speed)
    {
        if (this._camera_mode != fcBattleCamera.CameraMode.Battle_ActionView || this._cam_action_object != action_object)
        {
            return;
        }
        if (this._cam_action_object == action_object && this._cam_action_object_taget != null)
        {
            this._fadein_speed = speed;
            this._fadein_time = 1f;
            this.SetCameraMode(fcBattleCamera.CameraMode.Battle_DisableActionView, false);
        }
    }

    /// <summary>
    /// Starts a front close-up of a character. It is refused when the option is off, a focus view
    /// or its fade-out is running, or a different action object is already set. With immediately
    /// set, the camera snaps to the close-up and the fade starts at 1; otherwise it fades in from
    /// 0.
    /// </summary>
    public void SetBattle_CharacterFocusView(GameObject character, fcEffectMarker.eMarkingPosition marking_position, Vector3 offset_pos, Vector3 offset_focus, float speed, bool immediately = true)
    {
        if (!fcSingleton<fcUserConfig>.Instance._optionInfo._use_action_camera)
        {
            return;
        }
        if (this._camera_mode == fcBattleCamera.CameraMode.Battle_CharacterFocusView || this._camera_mode == fcBattleCamera.CameraMode.Battle_DisableCharacterFocusView)
        {
            return;
        }
        if (this._cam_action_object != null && this._cam_action_object != character)
        {
            return;
        }
        this._cam_action_object = character;
        this._front_view_offset = offset_pos;
        this._front_focus_offset = offset_focus;
        this._marking_position = marking_position;
        this._fadein_speed = speed;
        if (immediately && this._cam_action_object != null)
        {
            fcBattleCamera.UpdateBattleCamera_FrontCharacterView(this._camera, this._cam_action_object, this._marking_position, this._front_view_offset, this._front_focus_offset, 1f);
            this._fadein_time = 1f;
        }
        else
        {
            this._fadein_time = 0f;
        }
        this.SetCameraMode(fcBattleCamera.CameraMode.Battle_CharacterFocusView, false);
        // The spotlight receives the stored action target, which may be null when no action view
        // recorded one.
        this._timer_spotlight = fcTimer_Spotlight.Begin(character, this._cam_action_object_taget, 0.2f);
    }

    /// <summary>
    /// Only the active focus view for this character can be ended. Ending immediately clears the
    /// action object and returns to Battle; otherwise the fade runs down from 1 in
    /// Battle_DisableCharacterFocusView.
    /// </summary>
    public void Disable_CharacterFocusView(GameObject character, float speed, bool immediately)
    {
        if (this._cam_action_object != character || this._camera_mode != fcBattleCamera.CameraMode.Battle_CharacterFocusView)
        {
            return;
        }
        if (immediately)
        {
            this._cam_action_object = null;
            this.SetCameraMode(fcBattleCamera.CameraMode.Battle, false);
        }
        else
        {
            this._fadein_speed = speed;
            this._fadein_time = 1f;
            this.SetCameraMode(fcBattleCamera.CameraMode.Battle_DisableCharacterFocusView, false);
        }
    }

    /// <summary>
    /// Attaches a camera-space effect for the current action object only. Any earlier effect is
    /// told to end its loop at once, and the new one is parented to the camera at the given local
    /// position with identity rotation and unit scale.
    /// </summary>
    public void Set_CameraEffect(GameObject character, string effect_name, Vector3 local_pos)
    {
        if (this._cam_action_object != character)
        {
            return;
        }
        if (this._action_camera_effect != null)
        {
            this._action_camera_effect.SetDestroyLoop(0f);
        }
        this._action_camera_effect = fcSingleton<fcEffectManager>.Instance.CreateEffect(effect_name, 1f, true);
        if (this._action_camera_effect)
        {
            this._action_camera_effect.transform.parent = this._camera_transform;
            this._action_camera_effect.transform.localPosition = local_pos;
            this._action_camera_effect.transform.localRotation = Quaternion.identity;
            this._action_camera_effect.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// A disabled mask renders nothing on a black background. Enabling restores the background
    /// color captured in Awake and picks the cutscene or battle mask.
    /// </summary>
    public void SetCullingMask(bool enable, bool cutscene_mode = false)
    {
        if (enable)
        {
            this._camera.cullingMask = ((!cutscene_mode) ? fcLayer.p_cullmask_battle_cam : fcLayer.p_cullmask_cutscene_cam);
            this._camera.backgroundColor = this._camera_background_color;
        }
        else
        {
            this._camera.cullingMask = 0;
            this._camera.backgroundColor = Color.black;
        }
    }

    /// <summary>
    /// Reads one culling distance per named Unity layer, using the layer's name as the JSON key.
    /// Unnamed layers keep their previous value. It returns false only for a null node.
    /// </summary>
    public static bool _LoadCameraValue_LayerCullingDistance(SimpleJSON.JSONNode node)
    {
        if (node == null)
        {
            return false;
        }
        for (int i = 0; i < 32; i++)
        {
            string text = LayerMask.LayerToName(i);
            if (text != string.Empty)
            {
                fcBattleCamera._layerCullingDistances[i] = node[text].AsFloat;
            }
        }
        return true;
    }

    /// <summary>
    /// MoveNext, result-focus and final-slow-motion presets keep these initial values unless the
    /// JSON supplies them.
    /// </summary>
    private static fcBattleCamera.CameraValue _loadedValue_MoveNext = new fcBattleCamera.CameraValue(30f, -20f, 0f, 8f, new Vector3(0f, 0f, 0f), 55f, Vector3.zero);

    /// <summary>
    /// WorldBoss preset lists, indexed by the boss data's camera index; they are filled in order
    /// until the first missing numbered key.
    /// </summary>
    private static List<fcBattleCamera.CameraValue> _lstLoadedValue_WorldBoss_Start = new List<fcBattleCamera.CameraValue>();

    private static List<fcBattleCamera.CameraValue> _lstLoadedValue_WorldBoss_Ready = new List<fcBattleCamera.CameraValue>();

    private static List<fcBattleCamera.CameraValue> _lstLoadedValue_WorldBoss_Result = new List<fcBattleCamera.CameraValue>();

    private static List<fcBattleCamera.CameraValue> _lstLoadedValue_WorldBoss_Battle = new List<fcBattleCamera.CameraValue>();

    /// <summary>
    /// Per-stage presets indexed by the integer value of StageType. Slots whose key is missing
    /// share slot 0's object.
    /// </summary>
    private static fcBattleCamera.CameraValue[] _loaded_value_ready = new fcBattleCamera.CameraValue[15];

    private static fcBattleCamera.CameraValue[] _loaded_value_battle = new fcBattleCamera.CameraValue[15];

    private static fcBattleCamera.CameraValue[] _loaded_value_result = new fcBattleCamera.CameraValue[15];

    private static fcBattleCamera.CameraValue _loadedValue_Result_CharacterFocus = new fcBattleCamera.CameraValue(3f, -178f, 0f, 8.8f, new Vector3(0.1f, 0.05f, 0f), 60f, Vector3.zero);

    private static fcBattleCamera.CameraValue _loadedValue_Result_FinalSlowMotion = new fcBattleCamera.CameraValue(15f, -178f, 0f, 7f, new Vector3(0f, 0.5f, 0f), 67f, Vector3.zero);

    /// <summary>
    /// One culling distance per Unity layer, 32 in all, filled by name from the JSON and applied to
    /// the camera in Awake.
    /// </summary>
    private static float[] _layerCullingDistances = new float[32];

    public fcBattleCamera.CameraValue _cameraValue_Ready;

    public fcBattleCamera.CameraValue _cameraValue_Battle;

    public fcBattleCamera.CameraValue _cameraValue_Result;

    public fcBattleCamera.CameraValue _cameraValue_MoveNext;

    public fcBattleCamera.CameraValue _cameraValue_Result_CharacterFocus;

    public fcBattleCamera.CameraValue _cameraValue_Result_FinalSlowMotion;

    /// <summary>
    /// The preset that every return-pose computation and _UpdateCamera_Final reads; SetCameraMode
    /// chooses it.
    /// </summary>
    private fcBattleCamera.CameraValue _cameraValue_Current;

    /// <summary>
    /// Pitch limits in degrees. The current limit is chosen per mode and clamps both user input and
    /// the final pose.
    /// </summary>
    public fcBattleCamera.PitchLimit _pitchLimit_Normal = new fcBattleCamera.PitchLimit(10f, 89f);

    public fcBattleCamera.PitchLimit _pitchLimit_WorldBoss = new fcBattleCamera.PitchLimit(-10f, 89f);

    public fcBattleCamera.PitchLimit _pitchLimit_SkillUse = new fcBattleCamera.PitchLimit(-10f, 89f);

    public fcBattleCamera.PitchLimit _pitchLimit_Result_CharacterFocus = new fcBattleCamera.PitchLimit(-10f, 89f);

    public fcBattleCamera.PitchLimit _pitch_unlimit = new fcBattleCamera.PitchLimit(-9999f, 9999f);

    private fcBattleCamera.PitchLimit _pitchLimit_Current;

    public const float _zoom_min_const = 8f;

    public const float _zoom_max_const = 20f;

    /// <summary>
    /// User zoom range in world units from the look target; _use_limit_zoom is reset to this object
    /// on every SetCameraMode.
    /// </summary>
    public fcBattleCamera.ZoomLimit _zoomLimit = new fcBattleCamera.ZoomLimit(8f, 20f);

    public fcBattleCamera.ZoomLimit _zoomLimit_hero_defense = new fcBattleCamera.ZoomLimit(3f, 30f);

    public fcBattleCamera.ZoomLimit _returnZoomLimit = new fcBattleCamera.ZoomLimit(5f, 2f);

    /// <summary>
    /// Holds a reference to a ZoomLimit object, not a copy. It clamps user zoom, the final zoom and
    /// the auto-zoom cap.
    /// </summary>
    private fcBattleCamera.ZoomLimit _use_limit_zoom;

    /// <summary>
    /// Inner and outer screen margins as fractions of the screen size, used by _ComputeReturnZoom.
    /// </summary>
    public fcBattleCamera.ScreenMarginRate _screenMarginRate = new fcBattleCamera.ScreenMarginRate();

    public fcBattleCamera.InputSpeed _inputSpeed = new fcBattleCamera.InputSpeed();

    /// <summary>
    /// Delays in seconds. The zoom delay is loaded after each wheel or pinch input, holding the
    /// user's zoom before return easing resumes.
    /// </summary>
    public fcBattleCamera.ReturnDelay _returnDelay = new fcBattleCamera.ReturnDelay();

    /// <summary>
    /// Per-channel multipliers on the frame step in _UpdateCamera_Return.
    /// </summary>
    public fcBattleCamera.ReturnSpeed _returnSpeed = new fcBattleCamera.ReturnSpeed();

    /// <summary>
    /// Which channels return on their own when a caller does not force them. SetCameraMode changes
    /// the zoom and rotation flags, and the changes persist across modes.
    /// </summary>
    public fcBattleCamera.EnableReturn _enableReturn = new fcBattleCamera.EnableReturn();

    public Vector3 _positionLimitMargin = new Vector3(1f, 1f, 1f);

    private Camera _camera;

    private Transform _camera_transform;

    private Color _camera_background_color;

    private fcBattleCamera.CameraMode _camera_mode;

    private RaycastHit _raycastHit = default(RaycastHit);

    /// <summary>
    /// Camera distance after the sphere-cast obstacle check, eased toward the hit distance or the
    /// full zoom.
    /// </summary>
    private float _hitedZoom = 8f;

    private fcBattleCamera.AutoZoomState _autoZoomState;

    private List<Vector3> _characterPositionList = new List<Vector3>();

    private List<Vector3> _heroPositionList = new List<Vector3>();

    private List<Vector3> _enemyPositionList = new List<Vector3>();

    private Vector3 _heroesPositionCenter = Vector3.zero;

    private Vector3 _heroesDirectionAverage = Vector3.forward;

    private Vector3 _enemiesPositionCenter = Vector3.zero;

    private Vector3 _enemiesDirectionAverage = Vector3.forward;

    /// <summary>
    /// Set in Start and cleared by the first non-WorldBoss Ready entry, which snaps the pose once.
    /// </summary>
    private bool _resetCurrent;

    private float _fadein_speed = 2f;

    private fcCharacter _focus_character;

    /// <summary>
    /// The character driving the action or focus view. Close-up modes drop back to Battle when it
    /// becomes null.
    /// </summary>
    private GameObject _cam_action_object;

    private GameObject _cam_action_object_taget;

    private fcEffectObject _action_camera_effect;

    private Vector3 _front_focus_offset;

    private Vector3 _front_view_offset;

    private fcEffectMarker.eMarkingPosition _marking_position;

    /// <summary>
    /// Blend factor for the close-up views: it rises by _fadein_speed per second while entering and
    /// falls while leaving.
    /// </summary>
    private float _fadein_time;

    /// <summary>
    /// Extra zoom added on top of _currentZoom by _UpdateCamera_Final when characters leave the
    /// screen. It is folded into the base zoom on user input and cleared on mode change.
    /// </summary>
    private float _current_auto_zoom;

    private float _delay_auto_zoom;

    private Vector2 _mousePosition = Vector2.zero;

    /// <summary>
    /// The current pose, which eases toward the matching return pose below each frame.
    /// </summary>
    private Vector3 _currentPosition = Vector3.zero;

    private Vector3 _currentRotation = new Vector3(45f, 0f, 0f);

    private float _currentZoom = 8f;

    private float _currentFov = 67f;

    private float _returnDelay_Position;

    private float _returnDelay_Rotation;

    private float _returnDelay_Zoom;

    /// <summary>
    /// The return pose: where the camera heads, computed per mode from character positions and the
    /// current preset.
    /// </summary>
    private Vector3 _returnPosition = Vector3.zero;

    private Vector3 _returnRotation = new Vector3(45f, 0f, 0f);

    private float _returnZoom = 8f;

    private float _returnFov = 67f;

    /// <summary>
    /// Snapshot written by _SaveCurrentValue and restored by _RevertValue around the result
    /// character focus.
    /// </summary>
    private Vector3 _lastReturnPosition = Vector3.zero;

    private Vector3 _lastReturnRotation = new Vector3(45f, 0f, 0f);

    private float _lastReturnZoom = 8f;

    private float _lastReturnFov = 67f;

    private Vector3 _lastCurrentPosition = Vector3.zero;

    private Vector3 _lastCurrentRotation = new Vector3(45f, 0f, 0f);

    private float _lastCurrentZoom = 8f;

    public bool _isReturnSkillCamera = true;

    private Vector3 _camera_target;

    private Vector3 _camera_dir;

    /// <summary>
    /// Multiplies every return step. SetCameraMode sets it per mode, for example 20 for the final
    /// slow motion.
    /// </summary>
    private float _returnSpeed_Rate = 1f;

    private Vector3 _heroDefenseForward = Vector3.forward;

    private Vector3 _heroDefenseCenter = Vector3.zero;

    private List<RaycastHit> _raycastHitList = new List<RaycastHit>(10);

    /// <summary>
    /// Objects currently faded by _UpdateHideObject; each entry is restored once no
    /// character-to-camera ray hits it.
    /// </summary>
    private List<GameObject> _hideObjectList = new List<GameObject>();

    private int _resultCharacterIndex;

    private float _resultCharacterFocusTime;

    /// <summary>
    /// Seconds each hero is held during the result character focus.
    /// </summary>
    private float _resultCharacterFocusUpdateTime = 1f;

    private MotionBlur _motionBlur;

    private float _motionBlurTime;

    /// <summary>
    /// Seconds of position blending left. Touch input zeroes it, and _UpdateCamera_Final counts it
    /// down by the fixed step.
    /// </summary>
    private float _camera_blend_time;

    private fcTimer_Spotlight _timer_spotlight;

    public float bluerTime = 0.2f;

    [Serializable]
    public class CameraValue
    {
        public CameraValue(float pitch, float yaw, float roll, float zoom, Vector3 offset, float fov, Vector3 position)
        {
            this._pitch = pitch;
            this._yaw = yaw;
            this._roll = roll;
            this._zoom = zoom;
            this._offset = offset;
            this._fov = fov;
            this._position = position;
        }

        /// <summary>
        /// Returns false and leaves the values unchanged for a null node. Otherwise it overwrites
        /// all eleven values from the named keys, so a loaded preset carries nothing over from its
        /// constructor.
        /// </summary>
        public bool LoadCameraValue(SimpleJSON.JSONNode node)
        {
            if (node == null)
            {
                return false;
            }
            this._pitch = node["Pitch"].AsFloat;
            this._yaw = node["Yaw"].AsFloat;
            this._roll = node["Roll"].AsFloat;
            this._zoom = node["Zoom"].AsFloat;
            this._offset.x = node["OffsetX"].AsFloat;
            this._offset.y = node["OffsetY"].AsFloat;
            this._offset.z = node["OffsetZ"].AsFloat;
            this._fov = node["Fov"].AsFloat;
            this._position.x = node["PositionX"].AsFloat;
            this._position.y = node["PositionY"].AsFloat;
            this._position.z = node["PositionZ"].AsFloat;
            return true;
        }

        public float _pitch = 42f;

        public float _yaw = -25f;

        public float _roll;

        public float _zoom = 11f;

        public Vector3 _offset = new Vector3(0f, -0.5f, 0f);

        public float _fov = 67f;

        public Vector3 _position = new Vector3(0f, 0f, 0f);
    }

    [Serializable]
    public class PitchLimit
    {
        public PitchLimit(float min, float max)
        {
            this._min = min;
            this._max = max;
        }

        public float _min = 10f;

        public float _max = 89f;
    }

    [Serializable]
    public class ZoomLimit
    {
        public ZoomLimit(float min, float max)
        {
            this._min = min;
            this._max = max;
        }

        public float _min = 8f;

        public float _max = 20f;
    }

    /// <summary>
    /// Margin fractions of the screen size: the inner rect triggers zooming in and the outer rect
    /// triggers zooming out.
    /// </summary>
    [Serializable]
    public class ScreenMarginRate
    {
        public float _inner = 0.1f;

        public float _outer = 0.01f;
    }

    /// <summary>
    /// Rotation speed is in degrees per pixel of drag, and the zoom speed scales pinch distance
    /// changes.
    /// </summary>
    [Serializable]
    public class InputSpeed
    {
        public float _position = 0.05f;

        public float _rotation = 0.3f;

        public float _zoom = 0.3f;
    }

    [Serializable]
    public class ReturnDelay
    {
        public float _position;

        public float _rotation;

        public float _zoom;
    }

    [Serializable]
    public class ReturnSpeed
    {
        public float _position = 5f;

        public float _rotation = 1.5f;

        public float _zoom = 2f;
    }

    [Serializable]
    public class EnableReturn
    {
        public bool _position = true;

        public bool _rotation;

        public bool _zoom = true;
    }

    /// <summary>
    /// Result of the screen-bounds test in _ComputeReturnZoom.
    /// </summary>
    private enum AutoZoomState
    {
        None,
        ZoomIn,
        ZoomOut
    }

    /// <summary>
    /// Modes handled by SetCameraMode and Update. Update has no branch for Fixed, so in that mode
    /// the transform stays where it was last placed.
    /// </summary>
    public enum CameraMode
    {
        Default,
        Fixed,
        Ready,
        Battle,
        FinalSlowMotion,
        Battle_ActionView,
        Battle_DisableActionView,
        Battle_CharacterFocusView,
        Battle_DisableCharacterFocusView,
        Result,
        Result_CharacterFocus,
        MoveNext,
        MapInfoTest
    }

    /// <summary>
    /// Request kinds checked by CheckActionCameraMode: Common and Normal are always allowed, and
    /// Action only for the actor of the active close-up.
    /// </summary>
    public enum ActionCameraMode
    {
        Normal,
        Action,
        Common
    }
}
