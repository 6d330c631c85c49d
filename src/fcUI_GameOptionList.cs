/*
 * Shows the game options (skill button side, graphic quality, frame rate, sound volume and mute,
 * and camera shake) and writes each change into the user config's option info, passing sound
 * changes on to the sound manager. Awake sets the localized labels and hides the skill cutscene
 * toggle, SetListener wires each control to its handler, and UpdateOption copies the stored
 * settings back onto the controls. Quality toggles are matched to Unity quality levels by their
 * GameObject names. The _isLockQualityChange flag keeps quality changes from being applied until
 * UpdateOption has run, and again while it sets those toggles.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class fcUI_GameOptionList : fcUI_GameOptionBase
{
	// Title 텍스트 들.
	[SerializeField]
	private Text _sub_title_skill_button_sort;
	[SerializeField]
	private Text _label_left_hand_sort;
	[SerializeField]
	private Toggle _toggleSkillUISortLeftHand;
	[SerializeField]
	private Text _label_right_hand_sort;
	[SerializeField]
	private Toggle _toggleSkillUISortRightHand;
	[SerializeField]
	private Text _label_skill_camera_zoom_in;
	[SerializeField]
	private Toggle _toggle_show_skill_cutscene;


	// Graphic
	[SerializeField]
	private Text _sub_title_graphic;
	[SerializeField]
	private Text _label_graphic_fastest;
	[SerializeField]
	private Toggle _toggleQualityFastest;
	[SerializeField]
	private Text _label_graphic_good;
	[SerializeField]
	private Toggle _toggleQualityGood;
	[SerializeField]
	private Text _label_graphic_fantastic;
	[SerializeField]
	private Toggle _toggleQualityFantastic;

	// FPS
	[SerializeField]
	private Text _sub_title_fps;
	[SerializeField]
	private Text _label_fps_low;
	[SerializeField]
	private Toggle _toggle_fps_low;
	[SerializeField]
	private Text _label_fps_middle;
	[SerializeField]
	private Toggle _toggle_fps_middle;
	[SerializeField]
	private Text _label_fps_hi;
	[SerializeField]
	private Toggle _toggle_fps_hi;


	// Sound
	[SerializeField]
	private Text _sub_title_sound;
	[SerializeField]
	private Text _label_sound_bgm;
	[SerializeField]
	private Slider _sliderBGMSound;
	[SerializeField]
	private Toggle _toggleBGMSoundMute;
	[SerializeField]
	private Text _label_sound_bgm_mute;


	[SerializeField]
	private Text _label_sound_effect;
	[SerializeField]
	private Slider _sliderEFfectSound;
	[SerializeField]
	private Toggle _toggleEffectSoundMute;
	[SerializeField]
	private Text _label_sound_effect_mute;

	// Camera
	[SerializeField]
	private Text _sub_title_shake_camera;
	[SerializeField]
	private Text _label_shake_on;
	[SerializeField]
	private Toggle _toggle_shake_on;
	[SerializeField]
	private Text _label_shake_off;
	[SerializeField]
	private Toggle _toggle_shake_off;
	/// <summary>
	/// True from Awake until the end of the first UpdateOption; while it is true,
	/// ToggleChangeQuality does nothing.
	/// </summary>
	private bool _isLockQualityChange;

	#region UI 이벤트.
	private void Awake()
	{
		_isLockQualityChange = true;

		fcUI_TextExtend.SetTextKey(_sub_title_skill_button_sort, "UI_GameOption_Skill_Info_Title");

		fcUI_TextExtend.SetTextKey(_label_left_hand_sort, "UI_GameOption_Skill_Left_Sort");

		fcUI_TextExtend.SetTextKey(_label_right_hand_sort, "UI_GameOption_Skill_Right_Sort");

		fcUI_TextExtend.SetTextKey(_label_skill_camera_zoom_in, "UI_GameOption_Skill_Show_Cutscene");

		fcUI_TextExtend.SetTextKey(_sub_title_graphic, "UI_GameOption_Graphic_Title");

		fcUI_TextExtend.SetTextKey(_label_graphic_fastest, "UI_GameOption_Graphic_Fastest");

		fcUI_TextExtend.SetTextKey(_label_graphic_good, "UI_GameOption_Graphic_Good");

		fcUI_TextExtend.SetTextKey(_label_graphic_fantastic, "UI_GameOption_Graphic_Fantastic");

		fcUI_TextExtend.SetTextKey(_sub_title_fps, "UI_GameOption_FPS_Title");

		// The frame rate labels reuse the graphic quality text keys.
		fcUI_TextExtend.SetTextKey(_label_fps_low, "UI_GameOption_Graphic_Fastest");

		fcUI_TextExtend.SetTextKey(_label_fps_middle, "UI_GameOption_Graphic_Good");

		fcUI_TextExtend.SetTextKey(_label_fps_hi, "UI_GameOption_Graphic_Fantastic");

		fcUI_TextExtend.SetTextKey(_sub_title_sound, "UI_GameOption_Sound_Title");

		fcUI_TextExtend.SetTextKey(_label_sound_bgm, "UI_GameOption_Sound_BGM");

		fcUI_TextExtend.SetTextKey(_label_sound_bgm_mute, "UI_GameOption_Sound_Mute");

		fcUI_TextExtend.SetTextKey(_label_sound_effect, "UI_GameOption_Sound_Effect");

		fcUI_TextExtend.SetTextKey(_label_sound_effect_mute, "UI_GameOption_Sound_Mute");

		fcUI_TextExtend.SetTextKey(_sub_title_shake_camera, "UI_GameOption_ShakeCamera_Title");
		fcUI_TextExtend.SetTextKey(_label_shake_on, "UI_GameOption_ShakeCamera_On");
		fcUI_TextExtend.SetTextKey(_label_shake_off, "UI_GameOption_ShakeCamera_Off");

		if( _toggle_show_skill_cutscene != null )
			_toggle_show_skill_cutscene.gameObject.SetActive( false );
	}

	protected override void SetListener()
	{
		_AddListener(_toggleSkillUISortLeftHand, (bool On) => _ToggleSkillUISort(true));

		_AddListener(_toggleSkillUISortRightHand, (bool On) => _ToggleSkillUISort(false));

		// Each quality toggle passes its own GameObject name, which must equal a name in
		// QualitySettings.names to have any effect.
		_AddListener(_toggleQualityFastest, (bool On) => ToggleChangeQuality(On, _toggleQualityFastest.gameObject.name));
		_AddListener(_toggleQualityGood, (bool On) => ToggleChangeQuality(On, _toggleQualityGood.gameObject.name));
		_AddListener(_toggleQualityFantastic, (bool On) => ToggleChangeQuality(On, _toggleQualityFantastic.gameObject.name));

		// The middle choice sends 48. UpdateOption maps a stored rate from 30 to 59 to the middle
		// toggle and anything below 30 to the low one, so 48 shows as middle and 24 as low.
		_AddListener(_toggle_fps_low, (bool On) => ToggleChangeFPS(On, 24));
		_AddListener(_toggle_fps_middle, (bool On) => ToggleChangeFPS(On, 48));
		_AddListener(_toggle_fps_hi, (bool On) => ToggleChangeFPS(On, 60));

		_AddListener(_toggleBGMSoundMute, _ToggleBGMSoundMute);
		_AddListener(_toggleEffectSoundMute, _ToggleEffectSoundMute);

		_AddListener(_sliderBGMSound, _OnHandle_ChangedBgmSoundVolume);
		_AddListener(_sliderEFfectSound, _OnHandle_ChangedEFfectSoundVolume);

		_AddListener( _toggle_shake_on, (bool On) => _ToggleShakeCamera( true ));
		_AddListener( _toggle_shake_off, (bool On) => _ToggleShakeCamera( false ));
	}
	#endregion


		/// <summary>
		/// Copies the cutscene toggle's state into the option info's action camera flag.
		/// </summary>
		private void _ToggleShowSkillCutscene()
		{
			fcSingleton<fcUserConfig>.Instance._optionInfo._use_action_camera = _toggle_show_skill_cutscene.isOn;
		}
	


	// Skill Button Sort 좌 우 변경.
	private void _ToggleSkillUISort(bool isSortLeftHand)
	{
		if (fcSingleton<fcUserConfig>.Instance._optionInfo._isSkillUI_LeftHand == isSortLeftHand)
			return;

		fcSingleton<fcUserConfig>.Instance._optionInfo._isSkillUI_LeftHand = isSortLeftHand;
	}

	private void _ToggleShakeCamera( bool is_shake_camera )
	{
		if( fcSingleton<fcUserConfig>.Instance._optionInfo._is_shake_camera == is_shake_camera )
			return;

		fcSingleton<fcUserConfig>.Instance._optionInfo._is_shake_camera = is_shake_camera;
	}

#region Fantastic, Fast, Fastest.

	// Graphic Quality 변경.
	public void ToggleChangeQuality(bool isOn, string name)
	{
		if (_isLockQualityChange) return;

		if (isOn)
		{
			int qualityLength = QualitySettings.names.Length;

			int currentIndex = 0;

			// Looks for the quality level whose name equals the toggle name; if none does, the
			// setting is left unchanged. For example, a toggle named after level 2 while level 0
			// is active calls SetGraphicQuality(2).
			for (int i = 0; i < qualityLength; i++)
			{
				// 키 값이 맞다면 찾았으니 인덱스 번호를 저장하고 루프 종료.
				if (QualitySettings.names[i] == name)
				{
					currentIndex = i;

					if (QualitySettings.GetQualityLevel() == currentIndex)
					{
						// 같은거 억세스 할 필요 없다.
					}
					else
					{
						// Graphic Quality Quality 변경.
						fcSingleton<fcUserConfig>.Instance.SetGraphicQuality(i);
					}
					break;
				}
			}
		}
	}

	public void ToggleChangeFPS( bool is_on, int fps )
	{
		// A toggle turning off is ignored, so only the toggle switched on sets the rate, and a
		// rate equal to Application.targetFrameRate is skipped.
		if( is_on==false )
			return;

		if( Application.targetFrameRate == fps )
			return;
		
		fcSingleton<fcUserConfig>.Instance.SetFrameRate( fps );
	}
					

#endregion

	#region Sound Control.

	/// <summary>
	/// Mute state is stored in the option info and applied to the sound manager at once.
	/// </summary>
	private void _ToggleBGMSoundMute(bool isOn)
	{
		fcSingleton<fcUserConfig>.Instance._optionInfo._isBGMSoundMute = isOn;
		fcSingleton<fcSoundManager>.Instance.SetMuteBGM(isOn);
	}
	private void _ToggleEffectSoundMute(bool isOn)
	{
		fcSingleton<fcUserConfig>.Instance._optionInfo._isEffectSoundMute = isOn;
		fcSingleton<fcSoundManager>.Instance.SetMuteEffect(isOn);
	}

	private void _OnHandle_ChangedBgmSoundVolume(float value)
	{
		fcSingleton<fcUserConfig>.Instance._optionInfo._bgmSoundVolume = value;
		// Both stored volumes are passed together, so moving one slider leaves the other channel
		// at its saved level.
		fcSingleton<fcSoundManager>.Instance.SetVolume(fcSingleton<fcUserConfig>.Instance._optionInfo._bgmSoundVolume, fcSingleton<fcUserConfig>.Instance._optionInfo._effectSoundVolume);
	}
	private void _OnHandle_ChangedEFfectSoundVolume(float value)
	{
		fcSingleton<fcUserConfig>.Instance._optionInfo._effectSoundVolume = value;
		fcSingleton<fcSoundManager>.Instance.SetVolume(fcSingleton<fcUserConfig>.Instance._optionInfo._bgmSoundVolume, fcSingleton<fcUserConfig>.Instance._optionInfo._effectSoundVolume);
	}
	#endregion Sound Control.





	/// <summary>
	/// Brings the controls in line with the stored options. For skill side, camera shake and frame
	/// rate only the toggle for the stored value is set on; the others are not changed here.
	/// </summary>
	public override void UpdateOption()
	{
		// 스킬 UI 정렬.
		if (fcSingleton<fcUserConfig>.Instance._optionInfo._isSkillUI_LeftHand)
			_toggleSkillUISortLeftHand.isOn = true;
		else
			_toggleSkillUISortRightHand.isOn = true;


		// 카메라 쉐이크.
		if( fcSingleton<fcUserConfig>.Instance._optionInfo._is_shake_camera )
			_toggle_shake_on.isOn = true;
		else
			_toggle_shake_off.isOn = true;


		// Locking while the quality toggles are set means that showing the current level cannot
		// call SetGraphicQuality. If the active level's name matches none of the three toggles,
		// none is switched on.
		_isLockQualityChange = true;
		// 현재 상태에 따라 버튼들 업데이트.
		if (QualitySettings.names[QualitySettings.GetQualityLevel()] == _toggleQualityFastest.gameObject.name)
			_toggleQualityFastest.isOn = true;
		else if (QualitySettings.names[QualitySettings.GetQualityLevel()] == _toggleQualityGood.gameObject.name)
			_toggleQualityGood.isOn = true;
		else if (QualitySettings.names[QualitySettings.GetQualityLevel()] == _toggleQualityFantastic.gameObject.name)
			_toggleQualityFantastic.isOn = true;
		// Unlocking here is what first lets the player change quality, since Awake starts locked.
		_isLockQualityChange = false;

		// 사운드. Slider 설정.
		if (_sliderBGMSound)
			_sliderBGMSound.value = fcSingleton<fcUserConfig>.Instance._optionInfo._bgmSoundVolume;
		if (_sliderEFfectSound)
			_sliderEFfectSound.value = fcSingleton<fcUserConfig>.Instance._optionInfo._effectSoundVolume;

		if (_toggleBGMSoundMute)
			_toggleBGMSoundMute.isOn = fcSingleton<fcUserConfig>.Instance._optionInfo._isBGMSoundMute;
		if (_toggleEffectSoundMute)
			_toggleEffectSoundMute.isOn = fcSingleton<fcUserConfig>.Instance._optionInfo._isEffectSoundMute;
		if( fcSingleton<fcUserConfig>.Instance._optionInfo._target_fps >= 60 )
			_toggle_fps_hi.isOn = true;
		else if( fcSingleton<fcUserConfig>.Instance._optionInfo._target_fps >= 30 )
			_toggle_fps_middle.isOn = true;
		else
			_toggle_fps_low.isOn = true;
	}

}
