/*
 * Drives an IMGUI preview panel for a character's animations. It picks a clip from a combo box,
 * toggles loop and pose mode, edits playback speed and frame index, scrubs time on a slider and
 * shows frame and time readouts, mostly through the fcAnimationController on the given object.
 * RenderUI draws the controls and stores the user's choices in fields. OnUpdate compares those
 * fields with their previous copies and applies each change once. SetCharacterDataInfo should run
 * before pose mode is used: it finds the hero data, records the main camera's transform for later
 * restore and creates the hidden hero card view, which DestroyObject removes.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class fcCharacterRenderUI
{
	private ComboBox _comboAnimation = new ComboBox();

	/// <summary>
	/// Clip names shown in the combo box; _selectAni indexes into this list.
	/// </summary>
	private List<GUIContent> _lstAnimationClipName = new List<GUIContent>();
	/// <summary>
	/// Clip lengths by name, filled only when a selected clip was already the controller's current
	/// state.
	/// </summary>
	private Dictionary<string, float> _dicaAnimationNameLength = new Dictionary<string, float>();

	private GUIStyle _textStyle = new GUIStyle();
	private GUIStyle _textStyleWhite = new GUIStyle();

	/// <summary>
	/// -1 means no clip is chosen; most render methods draw nothing in that case.
	/// </summary>
	private int _selectAni = -1;

	private bool _isPlay = true;
	private bool _isLoop = true;
	/// <summary>
	/// Starts false while _isLoop starts true, so the first OnUpdate pushes the loop setting to the
	/// controller.
	/// </summary>
	private bool _isPrevLoop;

	/// <summary>
	/// Holds seconds while playing and a normalized 0–1 value while paused; see RenderSlider.
	/// </summary>
	private float _sliderCurrentTime = 0.0f;

	private string _currentAnimationSpeed = "1";
	/// <summary>
	/// Parsed speed, reapplied to the current state every GUI pass while playing.
	/// </summary>
	private float _animation_speed = 1f;

	private static Comparison<GUIContent> _clipNameComparison;
	private bool _isPose;
	private bool _isPrevPose;
	/// <summary>
	/// 0 means no card effect; the previous copy below makes the change apply once.
	/// </summary>
	private int _selectedCardEffectKey;
	private int _selectedPrevCardEffectKey;

	private fcUI_HeroRenderView _heroRenderView;
	/// <summary>
	/// Camera state captured in SetCharacterDataInfo and restored by OnUpdate when pose mode turns
	/// off.
	/// </summary>
	private Vector3 _originalCameraPostion = Vector3.one;
	private Quaternion _originalCameraRotation = new Quaternion();
	private float _originalCameraFOV = 60f;

	/// <summary>
	/// Starts as an empty instance, so the null check in OnUpdate passes even with no hero matched.
	/// </summary>
	private fcDataInfoHero _heroData = new fcDataInfoHero();

	public GameObject _gameObject;
	private Animator _animator;

	private fcAnimationController _animController;

	/// <summary>
	/// Static, so every instance shares the Action Cam Test checkbox value.
	/// </summary>
	public static bool _action_cam_test = false;

	/// <summary>
	/// Stays null when the scene has no object named "TestTarget".
	/// </summary>
	private fcMakeFrameTestMissile _bulletTargetScript;
	private string _currentBulletAnimationName;

	private Camera _camera;

	/// <summary>
	/// Typed frame number, sent to the controller on every GUI pass.
	/// </summary>
	private int _frameIndexWithPlay = 1;

	/// <summary>
	/// Requires an Animator on the object; adds an fcAnimationController if none exists and puts it
	/// in frame-editor mode with looping matching _isLoop.
	/// </summary>
	public fcCharacterRenderUI(GameObject goObject)
	{
		_gameObject = goObject;
		_animator = _gameObject.GetComponent<Animator>();

		_lstAnimationClipName.Clear();
		_lstAnimationClipName.Sort((GUIContent x, GUIContent y) => {return x.text.CompareTo(y.text); });

		_animController = _gameObject.GetComponent<fcAnimationController>();
		if (_animController == null)
		{
			_animController = _gameObject.AddComponent<fcAnimationController>();
		}

		_animController.p_isFrameEditor = true;
		_animController.p_isEditorLooped = _isLoop;

		// 폰트 설정을 한다.
		_textStyle.fontSize = 12;
		_textStyle.fontStyle = FontStyle.Bold;
		_textStyle.alignment = TextAnchor.LowerRight;

		_textStyleWhite.fontSize = 12;
		_textStyleWhite.fontStyle = FontStyle.Bold;
		_textStyleWhite.alignment = TextAnchor.LowerRight;
		_textStyleWhite.normal.textColor = Color.white;

		// Seeds speed from the animator; a speed of 1 gives "1", equal to the initial string, so
		// nothing changes.
		_SetAnimationSpeed(_animator.speed.ToString());

		GameObject goTestTarget = GameObject.Find("TestTarget");
		if (goTestTarget != null)
		{
			_bulletTargetScript = goTestTarget.GetComponent<fcMakeFrameTestMissile>();
		}

		// 카드 이펙트 연출들을 로드한다.
		string strError = string.Empty;
		fcSingleton<fcEffectManager>.Instance.LoadDataEffectList(ref strError);

		// 메인 카메라의 정보를 세팅한다.
		if (_camera == null)
		{
			_camera = GameObject.Find("Main Camera").GetComponent<Camera>();
		}
	}

	/// <summary>
	/// Strips ".prefab" and matches hero prefab names case-insensitively, e.g. "Knight.prefab"
	/// matches "knight". The first match wins. With no match, the hero data, camera snapshot and
	/// card view stay as they were.
	/// </summary>
	public void SetCharacterDataInfo(string ChracterPrefabName)
	{
		ChracterPrefabName = ChracterPrefabName.Replace(".prefab", string.Empty);

		foreach (fcDataInfoHero data in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Hero].Values)
		{
			if (data._hero_prefab.ToLower() == ChracterPrefabName.ToLower())
			{
				_heroData = data;

				Camera mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
				_originalCameraPostion = mainCamera.transform.localPosition;
				_originalCameraRotation = mainCamera.transform.localRotation;
				_originalCameraFOV = mainCamera.fieldOfView;

				// The card view is created once, under "PoseUICanvas", and kept hidden until pose
				// mode turns on.
				if (_heroRenderView == null)
				{
					GameObject canvasGroup = GameObject.Find("PoseUICanvas");
					GameObject heroCard = fcResourceManager.LoadPrefabAndInstantiate("UIH_ToolHeroCard");
					if (heroCard != null)
					{
						fcUIUtil.ChangeParent(heroCard, canvasGroup);
						_heroRenderView = heroCard.GetComponent<fcUI_HeroRenderView>();
						heroCard.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
						_heroRenderView.gameObject.SetActive(false);
					}
				}

				break;
			}
		}
	}

	public void DestroyObject()
	{
		if (_heroRenderView != null)
		{
			// Detaches every child of the card's parent, not only the card, before destroying it.
			if (_heroRenderView.transform.parent)
			{
				_heroRenderView.transform.parent.transform.DetachChildren();
			}

			GameObject.Destroy(_heroRenderView.gameObject);
			_heroRenderView = null;
		}

		// Turns the camera object back on if pose mode was active at teardown.
		if (_isPose)
		{
			if (_camera == null)
			{
				_camera = GameObject.Find("Main Camera").GetComponent<Camera>();
			}
			_camera.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Edge-triggered: each block runs only on the frame its toggle changed value.
	/// </summary>
	public void OnUpdate()
	{
		if (_isPrevPose != _isPose)
		{
			_isPrevPose = _isPose;

			// Entering pose shows the card and plays the "Pose" state. Leaving it restores the
			// camera snapshot, replays the selected clip and hides the card.
			if (_isPose && _heroData != null)
			{
				if (_camera == null)
				{
					_camera = GameObject.Find("Main Camera").GetComponent<Camera>();
				}
				
				if (_heroRenderView != null)
				{
					_heroRenderView.gameObject.SetActive(true);
				}
				_animController.PlayInEditorWindow("Pose");
			}
			else
			{
				if (_camera == null)
				{
					_camera = GameObject.Find("Main Camera").GetComponent<Camera>();
				}
				_SetCamera(_originalCameraPostion, _originalCameraRotation, _originalCameraFOV);

				if (_selectAni != -1)
				{
					_animController.PlayInEditorWindow(_lstAnimationClipName[_selectAni].text);
				}

				if (_heroRenderView != null)
				{
					_heroRenderView.gameObject.SetActive(false);
				}
			}

			// Any pose or loop change resumes playback.
			if(false == _isPlay)
			{
				_isPlay = true;
			}
		}

		if (_isPrevLoop != _isLoop)
		{
			_isPrevLoop = _isLoop;

			_animController.p_isEditorLooped = _isLoop;
			AnimationClip animationClip = _animController.GetCurrentAnimatorClip();
			if (null != animationClip)
			{
				// Clips that don't loop fall back to the default wrap mode.
				animationClip.wrapMode = _isLoop ? WrapMode.Loop : WrapMode.Default;
			}

			if (false == _isPlay)
			{
				_isPlay = true;
			}
		}
	}

	public void RenderUI(float fStartY)
	{
		// The combo runs first, so a selection made this pass is seen by the later controls. The
		// +20/+40 offsets stack the pose rows under the loop row.
		AnimationAndMode(fStartY);
		RenderCheckboxLoop(fStartY);
		RenderCheckboxPoseCamera(fStartY + 20f);
		if(_isPose)
		{
			RenderToggleSelectedCardEffectList(fStartY + 40f);
		}
		RenderAnimationSpeed(fStartY);
		RenderSlider(fStartY);
		RenderFrameIndex(fStartY + 20f);
		RenderAnimationClipInfoforDebug(fStartY);
	}

	#region 애니메이션 관리

	private void AnimationAndMode(float fStartY)
	{
		int iSelectedIndex =_comboAnimation.List(
			new Rect(Screen.width - 400f, fStartY, 150, 20), 
			_selectAni == -1 ? "Animation" : _lstAnimationClipName[_selectAni].text, 
			_lstAnimationClipName.ToArray(),
			null);

		// -1 from List means no pick happened this pass.
		if(iSelectedIndex == -1)
		{
			return;
		}

		if (iSelectedIndex != _selectAni)
		{
			// Read before PlayInEditorWindow, so the length is cached only when the controller was
			// already in that state.
			AnimatorStateInfo currentAnimatorStateInfo = _animController.GetCurrentAnimatorStateInfo();

			_isPlay = true;
			_animController.PlayInEditorWindow(_lstAnimationClipName[iSelectedIndex].text);
			_selectAni = iSelectedIndex;

			if (currentAnimatorStateInfo.IsName(_lstAnimationClipName[iSelectedIndex].text))
			{
				if (!_dicaAnimationNameLength.ContainsKey(_lstAnimationClipName[iSelectedIndex].text))
				{
					_dicaAnimationNameLength.Add(_lstAnimationClipName[iSelectedIndex].text, _animController.p_currentAnimationClip.length);
				}
			}

			if(_heroRenderView)
			{
				_heroRenderView.SetChangeHeroPose(_lstAnimationClipName[iSelectedIndex].text);
			}

			_comboAnimation.Reset();
		}
	}

	private void RenderCheckboxLoop(float fStartY)
	{
		if (_selectAni == -1)
		{
			return;
		}

		GUI.Label(new Rect(Screen.width - 200f, fStartY, 50, 20), " LOOP PLAY ", _textStyle);
		_isLoop = GUI.Toggle(new Rect(Screen.width - 145f, fStartY + 2.5f, 20, 20), _isLoop, string.Empty);
	}

	private void RenderCheckboxPoseCamera(float fStartY)
	{
		GUI.Label(new Rect(Screen.width - 200f, fStartY, 50, 20), " POSE EVENT", _textStyleWhite);
		_isPose = GUI.Toggle(new Rect(Screen.width - 145f, fStartY + 2.5f, 20, 20), _isPose, string.Empty);

		fStartY += 20f;

		GUI.Label(new Rect(Screen.width - 200f, fStartY, 50, 20), " Action Cam Test", _textStyleWhite);
		_action_cam_test = GUI.Toggle(new Rect(Screen.width - 145f, fStartY + 2.5f, 20, 20), _action_cam_test, string.Empty);
	}

	private void RenderToggleSelectedCardEffectList(float fStartY)
	{
		GUI.Label(new Rect(Screen.width - 200f, fStartY + 20f, 50, 20), " Card Effect None", _textStyleWhite);
		// These toggles act as radio buttons: each shows checked when its key equals the
		// selection, and clicking an unchecked one selects its key.
		bool isToggled = GUI.Toggle(new Rect(Screen.width - 145f, fStartY + 22.5f, 20, 20), (0 == _selectedCardEffectKey), string.Empty);
		if (isToggled && _selectedCardEffectKey != 0)
		{
			_selectedCardEffectKey = 0;
		}

		float fLableStartX = Screen.width - 200f;
		float fLableStartY = fStartY + 20;
		int index = 0;

		foreach (fcHeroCardEffectInfo effectInfo in fcSingleton<fcEffectManager>.Instance.CardEffectInfos.Values)
		{
			// The first entry sits one row below the "None" row. After the 15th entry the column
			// moves 100 px right and restarts; this happens once only, so entry 31 onward keep
			// growing the second column.
			GUI.Label(new Rect(fLableStartX, fLableStartY + 20, 50, 20), "Effect " + effectInfo._effectKey.ToString() + ".", _textStyleWhite);
			isToggled = GUI.Toggle(new Rect(fLableStartX + 55, fLableStartY + 22.5f, 20, 20), (effectInfo._effectKey == _selectedCardEffectKey), string.Empty);
			if (isToggled && effectInfo._effectKey != _selectedCardEffectKey)
			{
				_selectedCardEffectKey = effectInfo._effectKey;
			}

			fLableStartY += 20f;
			index++;

			if (index == 15)
			{
				fLableStartX += 100;
				fLableStartY = fStartY + 20f;
			}
		}
		
		// The previous key is updated even when the card is hidden, so that change is not sent
		// when the card later shows.
		if (_selectedCardEffectKey != _selectedPrevCardEffectKey)
		{
			_selectedPrevCardEffectKey = _selectedCardEffectKey;
			if (_heroRenderView != null && _heroRenderView.gameObject.activeInHierarchy)
			{
				_heroRenderView.SetChangeCardEffect(_selectedPrevCardEffectKey);
			}
		}
	}

	private void RenderAnimationSpeed(float fSartY)
	{
		if (_selectAni == -1)
		{
			return;
		}

		// A styled TextField used as a caption.
		GUI.TextField(new Rect(Screen.width - 130, fSartY, 50, 20), "SPEED ", _textStyle);
		string buff = _currentAnimationSpeed; 
		string label = GUI.TextField(new Rect(Screen.width - 80, fSartY, 50, 20), buff);
		// Any edited text is stored; text that isn't a number leaves the animator speed as it was.
		if (label != _currentAnimationSpeed)
		{
			_SetAnimationSpeed(label);
		}
	}

	private void RenderFrameIndex(float fSartY)
	{
		if (_selectAni == -1)
		{
			return;
		}

		GUI.TextField(new Rect(Screen.width - 130, fSartY, 50, 20), "FrameIndex", _textStyle);
		string strRenderFrameIndex = _frameIndexWithPlay.ToString();
		string label = GUI.TextField(new Rect(Screen.width - 80, fSartY, 50, 20), strRenderFrameIndex);
		int parsedFrameIndex;
		// Unparsable text such as an empty box keeps the last number, so the box shows that number
		// again on the next pass.
		if (int.TryParse(label, out parsedFrameIndex))
		{
			_frameIndexWithPlay = parsedFrameIndex;
		}
		_animController.SetFrameIndexWithPlay(_animController.p_CurrentAnimName, _frameIndexWithPlay);
	}

	private void RenderSlider(float fStartY)
	{
		if (_selectAni == -1)
		{
			return;
		}

		AnimatorStateInfo currentAnimStateInfo = _animController.GetCurrentAnimatorStateInfo();
		AnimationClip currentAnimationClip = _animController.GetCurrentAnimatorClip();

		bool isLoop = false;
		// normalizedTime counts completed loops. For example, 2.5 × 1.2 s = 3.0 s, which is more
		// than 1.2, so it wraps to 0.6 s and isLoop becomes true. A time exactly equal to the
		// length does not wrap.
		float animTime = currentAnimStateInfo.normalizedTime * currentAnimationClip.length;
		if (animTime > currentAnimationClip.length)
		{
			animTime = animTime % currentAnimationClip.length;
			isLoop = true;
		}

		// With looping off, passing the clip end rewinds to 0 and pauses by setting the speed to
		// 0.
		if (!_isLoop && _isPlay && isLoop)
		{
			_sliderCurrentTime = 0f;
			_animController.PlayNormalizedTime(_sliderCurrentTime);
			_animController.SetSpeed(fcAnimationController.fcE_Speed_Type.Immediately, currentAnimStateInfo.fullPathHash, 0f);
			_isPlay = false;
		}

		if (GUI.Button(new Rect(5, Screen.height - 55, 20, 20), _isPlay ? "||" : ">"))
		{
			_isPlay = !_isPlay;

			if (false == _isPlay)
			{
				// Converts seconds to the normalized value the paused slider uses.
				_sliderCurrentTime = animTime / currentAnimationClip.length;
				_animController.PlayNormalizedTime(_sliderCurrentTime);
				_animController.SetSpeed(fcAnimationController.fcE_Speed_Type.Immediately, currentAnimStateInfo.fullPathHash, 0f);
			}
			else
			{
				_animController.PlayNormalizedTime(_sliderCurrentTime);
			}
		}

		Rect rect = new Rect(30, Screen.height - 50, Screen.width - 70, 10);
		if (_isPlay)
		{
			// While playing, the slider only displays; drags are discarded. Reapplying the speed
			// each pass undoes the 0 set while paused.
			GUI.HorizontalSlider(rect, animTime, 0.0f, currentAnimationClip.length);
			_sliderCurrentTime = animTime;
			
			_animController.SetSpeed(fcAnimationController.fcE_Speed_Type.Immediately, currentAnimStateInfo.fullPathHash, _animation_speed);
		}
		else
		{
			float before = _sliderCurrentTime;
			// While paused, the slider runs 0–1. A drag seeks to the new point and holds there at
			// speed 0.
			_sliderCurrentTime = GUI.HorizontalSlider(rect, _sliderCurrentTime, 0.0f, 1f);
			if (before != _sliderCurrentTime)
			{
				_animController.PlayNormalizedTime(_sliderCurrentTime);
				_animController.SetSpeed(fcAnimationController.fcE_Speed_Type.Immediately, currentAnimStateInfo.fullPathHash, 0f);
			}
		}
	}

	/// <summary>
	/// Rounds to two decimals, e.g. 1.2345 becomes 1.23.
	/// </summary>
	private float ConvertRound(float animTime)
	{
		return Mathf.Round(animTime * 100.0f) / 100.0f;
	}

	/// <summary>
	/// Returns the cached length if present, otherwise the controller's current clip length.
	/// </summary>
	private float _GetAnimationLength(string animationNameKey)
	{
		float length = 0f;

		if (_dicaAnimationNameLength.TryGetValue(animationNameKey, out length))
		{
			return length;
		}

		return _animController.p_currentAnimationClip.length;
	}
	#endregion

	#region 애니메이션 설정 변경
	private void _SetAnimationLoop(bool isLoop)
	{
	}

	/// <summary>
	/// Runs only when the text differs from the stored text, so repeated equal input does nothing.
	/// </summary>
	private void _SetAnimationSpeed(string animationSpeed)
	{
		if (_currentAnimationSpeed != animationSpeed)
		{
			_currentAnimationSpeed = animationSpeed;
			float parsedSpeed;
			if (float.TryParse(animationSpeed, out parsedSpeed))
			{
				_animator.speed = parsedSpeed;
			}

			_animation_speed = _animator.speed;
		}
	}

	/// <summary>
	/// Sets up the test missile target from the bullet effects of the clip's frame attacks. A
	/// repeat of the last clip name is skipped.
	/// </summary>
	private void onChangeAnimationFromStateMachine(AnimationClip animClip)
	{
		if (_currentBulletAnimationName == animClip.name)
		{
			return;
		}

		_currentBulletAnimationName = animClip.name;

		bool isSetBulletBullet = false;
		List<fcFrameAttack> lstFrameAttack = new List<fcFrameAttack>();
		fcFrameAnim frameAnimation = _animController.p_frameData.p_frameCharacter.GetChild(animClip.name) as fcFrameAnim;
		if (frameAnimation != null)
		{
			lstFrameAttack = frameAnimation.p_attack_list;
		}

		if (lstFrameAttack.Count > 0)
		{
			// Each attack with a loadable effect overwrites the target's settings, so the last one
			// in the list wins.
			foreach (fcFrameAttack frameAttack in lstFrameAttack)
			{
				if (string.Empty != frameAttack.p_bullet_info._effect_name)
				{
					GameObject bullet = fcResourceManager.LoadPrefab(frameAttack.p_bullet_info._effect_name, fcE_Preload_Type.None, true);
					if (bullet)
					{
						_bulletTargetScript._test_effect = bullet;
						_bulletTargetScript._test_effect_scale = frameAttack.p_bullet_info._effect_scale;
						_bulletTargetScript._bone_name = frameAttack.p_bullet_info._attach_bone;

						GameObject hitEffect = null;
						if (frameAttack.p_bullet_info._hit_effect_name != string.Empty)
						{
							hitEffect = fcResourceManager.LoadPrefab(frameAttack.p_bullet_info._hit_effect_name, fcE_Preload_Type.None, true);
						}
						else
						{
							// With no hit effect name, the first entry of the effect manager's
							// list is used.
							hitEffect = fcResourceManager.LoadPrefab(fcSingleton<fcEffectManager>.Instance.p_lstEffectListInfos[0]._fileName, fcE_Preload_Type.None, true);
						}
						if (null != hitEffect)
						{
							_bulletTargetScript._damage_effect = hitEffect;
						}

						isSetBulletBullet = true;
					}
				}
			}
		}

		// Clears the target when no attack supplied a bullet.
		if (!isSetBulletBullet)
		{
			_bulletTargetScript.Reset();
		}
	}

	/// <summary>
	/// Writes local, not world, position and rotation.
	/// </summary>
	private void _SetCamera(Vector3 cameraPosition, Quaternion cameraRotation, float cameraFov)
	{
		if (_camera == null)
		{
			_camera = GameObject.Find("Main Camera").GetComponent<Camera>();
		}

		if (_camera)
		{
			_camera.transform.localPosition = cameraPosition;
			_camera.transform.localRotation = cameraRotation;
			_camera.fieldOfView = cameraFov;
		}
	}
	#endregion

	#region 애니메이션 디버깅에 필요한 정보
	private void RenderAnimationClipInfoforDebug(float fStartY)
	{
		if (_selectAni == -1)
		{
			return;
		}

		AnimatorStateInfo currentAnimStateInfo = _animController.GetCurrentAnimatorStateInfo();
		AnimationClip currentAnimationClip = _animController.GetCurrentAnimatorClip();

		// 애니메이션 루프를 체크한다.
		float animTime = currentAnimStateInfo.normalizedTime * currentAnimationClip.length;
		// Wraps only when normalizedTime exceeds 1, that is, after at least one full pass of the
		// clip.
		if (currentAnimStateInfo.normalizedTime > 1)
		{
			animTime = animTime % currentAnimationClip.length;
		}

		fStartY += 50f;

		string animTimeString = ConvertRound(animTime).ToString();
		string animLengthString = ConvertRound(currentAnimationClip.length).ToString();

		GUI.TextField(new Rect(650, fStartY + 20, 150, 20), "FRAME", _textStyle);
		// Frame index at 30 fps, e.g. 0.6 s gives frame 18.
		int currentFrameIndex = (int)(animTime * 30f);
		GUI.TextField(new Rect(550, fStartY + 20, 300, 20), "" + currentFrameIndex, _textStyle);

		GUI.TextField(new Rect(650, fStartY + 40, 150, 20), "Anim Time", _textStyle);
		GUI.TextField(new Rect(550, fStartY + 40, 300, 20), animTimeString, _textStyle);

		GUI.TextField(new Rect(650, fStartY + 60, 150, 20), "Anim Total Time", _textStyle);
		GUI.TextField(new Rect(550, fStartY + 60, 300, 20), animLengthString, _textStyle);

		GUI.TextField(new Rect(550, fStartY + 160, 300, 20), _animController.p_CurrentAnimName, _textStyle);
	}
	#endregion
}
