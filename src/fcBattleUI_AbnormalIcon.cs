/*
 * Shows one abnormal status icon in the battle UI. SetData takes the data, uid and duration, picks
 * the icon from the effect manager and restarts the countdown. Update then counts the remaining
 * time down each frame, filling _imgRemainTime from empty toward full. When its button is enabled,
 * pressing the icon shows the linked skill's description as a tooltip, and releasing it closes the
 * tooltip.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_AbnormalIcon : fcMono
{
	[SerializeField] Image _imgIcon = null;
	[SerializeField] Image _imgRemainTime = null;

	[System.NonSerialized] public ulong _UID = 0;

	fcDataInfoAbnormal _data = null;
	float _applyTime = 0f;
	float _remainTime = 0f;
	bool _isShowRemainTime = false;
	bool _isShowDisable = false;
	GameObject _tooltipTarget = null;
	fcUIButton _button = null;
	RectTransform _rectTransform = null;
	CanvasGroup _canvasGroup = null;

	public RectTransform rectTransform
	{
		get
		{
			if (_rectTransform == null)
				_rectTransform = GetComponent<RectTransform>();
			return _rectTransform;
		}
	}

	/// <summary>
	/// Returns 0 while no data is set.
	/// </summary>
	public int p_anormal_key { get { return _data != null ? _data._key : 0; } }
	public float p_apply_time { get { return _applyTime; } }
	/// <summary>
	/// Requires a positive duration, so an icon set with applyTime 0 never reports done, and Update
	/// leaves it alone.
	/// </summary>
	public bool IsEffectDone { get { return _applyTime > 0f && _remainTime <= 0f; } }

	public bool isShowDisable
	{
		get { return _isShowDisable; }
		set
		{
			_isShowDisable = value;
			if (_canvasGroup == null)
				_canvasGroup = fcUIUtil.CreateComponent<CanvasGroup>(gameObject);
			// Hides the icon through alpha and blocks its raycasts instead of deactivating it, so
			// the object and its Update keep running. The CanvasGroup is created the first time
			// this is set.
			_canvasGroup.alpha = value ? 0f : 1f;
			_canvasGroup.blocksRaycasts = !value;
		}
	}

	void Awake()
	{
		_button = GetComponent<fcUIButton>();
		if (_button != null)
		{
			// Listeners are added once, here. SetData then only enables or disables the button, so
			// tooltips work only for icons set with isEnableTooltip. Without an fcUIButton there
			// is never a tooltip.
			_button.onPressDown.AddListener(_OnHandle_ShowTooltip);
			_button.onPressUp.AddListener(_OnHandle_CloseTooltip);
		}
	}

	public void SetData(fcDataInfoAbnormal data, ulong uid, fcCharacter attacker, fcCharacter target, float applyTime, bool isEnableTooltip = false, bool isShowRemainTime = false)
	{
		_data = data;
		_UID = uid;
		_applyTime = applyTime;
		_remainTime = applyTime;
		_isShowRemainTime = isShowRemainTime;

		if (_button != null)
			_button.enabled = isEnableTooltip;

		fcAbnormalEffectInfo effectInfo = data != null ? fcSingleton<fcEffectManager>.Instance.FindAbnormalEffectInfo(data._abnormal_type, data._effect_index) : null;
		if (_imgIcon != null && effectInfo != null && !string.IsNullOrEmpty(effectInfo._icon))
			_imgIcon.sprite = fcResourceManager.Load<Sprite>(effectInfo._icon);

		fcUIUtil.SetActive(_imgRemainTime, isShowRemainTime);
		_UpdateRemainTime();
	}

	public void SetTooltipTarget(GameObject target)
	{
		_tooltipTarget = target;
	}

	void Update()
	{
		if (_applyTime <= 0f || _remainTime <= 0f)
			return;

		// Clamped at 0, so the countdown stops and the fill rests at full.
		_remainTime = Mathf.Max(0f, _remainTime - Time.deltaTime);
		_UpdateRemainTime();
	}

	void _UpdateRemainTime()
	{
		if (_isShowRemainTime && _imgRemainTime != null && _applyTime > 0f)
			_imgRemainTime.fillAmount = 1f - _remainTime / _applyTime;
	}

	void _OnHandle_ShowTooltip()
	{
		if (_data == null)
			return;
		fcDataInfoSkill skillData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_data._skill_key, fcE_DATAINFO_TYPE.Skill);
		string desc = skillData != null ? skillData._skill_desc : string.Empty;
		// Anchors to the tooltip target, or to this icon if none is set, offset 40 units up. The
		// text is empty when the skill key has no data.
		fcUI_PlayerTooltip.p_instance.ShowNormalTooltip(_tooltipTarget != null ? _tooltipTarget : gameObject, desc, new Vector3(0f, 40f, 0f));
	}

	void _OnHandle_CloseTooltip()
	{
		fcUI_PlayerTooltip.p_instance.CloseTooltip();
	}
}
