/*
 * A UI Toggle that colors an optional label by on, off or disabled state and plays sounds on press
 * and release. Awake turns off keyboard navigation, recolors the label on every value change and
 * looks up an optional click-wave component. Start then colors the label once for the starting
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUIToggle	: Toggle, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler {
	[SerializeField] Text			_txtTargetLabel				= null;
	[SerializeField] Color			_onTextColor				= Color.white;
	[SerializeField] Color			_offTextColor				= Color.gray;
	[SerializeField] Color			_disableTextColor			= Color.gray;
	string			_soundNamePress				= string.Empty;
	string			_soundNamePressRelease		= AssetName.Sound.UISOUND_COMMON_NORMAL_BUTTONCLICK_1;

	fcUI_ClickAction_Wave				_clickWave					= null;

	#region override
	public	Text	txtTargetLabel	{
		get{			return _txtTargetLabel;			}
		set{			_txtTargetLabel		= value;	}
	}
	public	Color	onTextColor	{
		get{			return _onTextColor;			}
		set{			_onTextColor		= value;		}
	}
	public	Color	offTextColor	{
		get{			return _offTextColor;			}
		set{			_offTextColor		= value;		}
	}
	public	Color	disableTextColor	{
		get{			return _disableTextColor;		}
		set{			_disableTextColor	= value;		}
	}
	public	string soundNamePress {
		get { return _soundNamePress; }
		set { _soundNamePress = value; }
	}
	public	string soundNamePressRelease {
		get { return _soundNamePressRelease; }
		set { _soundNamePressRelease = value; }
	}

	/// <summary>
	/// This hides the base property, so only sets made through an fcUIToggle reference also enable
	/// the click-wave effect and recolor the label.
	/// </summary>
	new public	bool interactable {
		get { return base.interactable; }
		set {
			if (_clickWave) {
				_clickWave.enabled = value;
			}
			base.interactable = value;
			_UpdateLabel(isOn);
		}
	}
	#endregion

	override protected void Awake() {
		base.Awake();

		// Navigation is a struct, so it is copied, changed and assigned back.
		var nav = navigation;
		nav.mode = Navigation.Mode.None;
		navigation = nav;

		onValueChanged.AddListener(_UpdateLabel);
		_clickWave				= GetComponent<fcUI_ClickAction_Wave>();
	}
	/// <summary>
	/// The parameter is the on state. When not interactable, the disable color is used whatever its
	/// value, and a missing label is skipped.
	/// </summary>
	void	_UpdateLabel	(bool isEnable)	{
		if(interactable)	{
			if(_txtTargetLabel)	{
				_txtTargetLabel.color		= isEnable ? _onTextColor : _offTextColor;
			}
		}
		else	{
			if (_txtTargetLabel) {
				_txtTargetLabel.color		= _disableTextColor;
			}
		}
	}
	override	public	void	OnPointerClick	(UnityEngine.EventSystems.PointerEventData eventData) {
		if(!interactable)	{
			return;
		}
		// With switch-off allowed, a click flips the value and only turning on notifies the group.
		// Otherwise a click only turns an off toggle on, so clicking the active one does nothing.
		if(group) {
			if (group.allowSwitchOff)	{
				isOn						= !isOn;
				if (isOn)	{
					group.NotifyToggleOn(this);
				}
			}	else {
				if (!isOn)	{
					isOn					= true;
					group.NotifyToggleOn(this);
				}
			}
		}	else {
			isOn							= !isOn;
		}
	}
	/// <summary>
	/// Sets the value from code. Only when turning on inside a group is the group notified.
	/// </summary>
	public void NotifyGroupToggle(bool on) {
		isOn = on;
		if (group && on) {
			group.NotifyToggleOn(this);
		}
	}
	override	public	void	OnPointerDown	(UnityEngine.EventSystems.PointerEventData eventData) {
		_PlaySoundPress();
	}
	override	public	void	OnPointerUp		(UnityEngine.EventSystems.PointerEventData eventData) {
		_PlaySoundPressRelease();
	}

	override	protected	void	Start	()	{
		base.Start();
		_UpdateLabel	(isOn);
	}
	#region PLAY_SOUND
	void	_PlaySoundPress	()	{
		if (!string.IsNullOrEmpty(_soundNamePress)) {
			fcSingleton<fcSoundManager>.Instance.PlaySound(_soundNamePress, true, fcE_SOUND_MIXER_GROUP.UI, 1.0f, false);
		}
	}
	void	_PlaySoundPressRelease	()	{
		if (!string.IsNullOrEmpty(_soundNamePressRelease)) {
			fcSingleton<fcSoundManager>.Instance.PlaySound(_soundNamePressRelease, true, fcE_SOUND_MIXER_GROUP.UI, 1.0f, false);
		}
	}
	#endregion
}
