/*
 * Icon for one timed player buff. SetData stores the buff, its end time and whether it came from
 * an advertisement. During the final 10 seconds, Update fades the icon in and out, and once the
 * time is up it sends one removal notification with the buff key. Pressing the icon shows a
 * tooltip built from the buff's description, at the target and parent given by SetTooltipTarget;
 * releasing it closes the tooltip.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class fcUI_PlayerBuffIcon : fcMono
{
	[SerializeField] private Image					_icon;
	[SerializeField] private fcUIButton				_btnIcon;
	[SerializeField] private CanvasGroup			_canvas_group = null;		// 종료 알림을 위해 alpha 값을 조정한다
	[SerializeField] private RectTransform			_rect_transform = null;		// 툴팁 생성 위치 갱신을 위해 필수로 확인해야 한다



	private GameObject	_tooltipParent = null;
	private GameObject	_tooltipTarget = null;
	//--
	private fcDataInfoPlayerBuff _data;
	private DateTime			_end_time;
	private bool				_is_end = false;
	private bool				_is_advertisement = false;

	/// <summary>
	/// Falls back to the component on this object when the serialized reference is unassigned, and
	/// caches the result.
	/// </summary>
	public RectTransform p_rect_transform
	{
		get	
		{ 
			if (_rect_transform == null)
			{
				_rect_transform = GetComponent<RectTransform>();
			}
			return _rect_transform; 
		}
	}

	/// <summary>
	/// These read the stored buff data, so SetData must have been called first.
	/// </summary>
	public int		p_buff_key			{ get { return _data._key; } }		// PlayerBuff.bsv 의 _key 값
	public int		p_continent			{ get { return _data._continent_group_key; } }
	public int		p_region			{ get { return _data._region_key; } }
	public bool		p_all_region		{ get { return _data.IsAllRegion(); } }

	//-------------------------------------------------------------------------------------------------------
	private void Awake()
	{
		if(_btnIcon)
		{
			_btnIcon.onPressDown.AddListener(_OnHandle_ShowTooltip);
			_btnIcon.onPressUp.AddListener(_OnHandle_CloseTooltip);
		}
	}

	//-------------------------------------------------------------------------------------------------------
	public void SetData(fcDataInfoPlayerBuff data, DateTime end_time, bool is_advertisement)
	{
		// Alpha and the end flag are reset so a reused icon starts a fresh countdown.
		_data = data;
		_end_time = end_time;

		// icon
		_icon.sprite = fcResourceManager.Load<Sprite>(data._buff_icon_res, fcE_Preload_Type.None);
		_canvas_group.alpha = 1f;
		_is_end = false;
		_is_advertisement = is_advertisement;
		gameObject.name = "UI_PlayerBuffIcon_" + _data._key;
	}

	//-------------------------------------------------------------------------------------------------------
	public void SetTooltipTarget(GameObject target, GameObject parent = null)
	{
		_tooltipTarget = target;
		_tooltipParent = parent;
	}

	//-------------------------------------------------------------------------------------------------------
	private void Update()
	{
		if (_is_end)
		{
			return;
		}

		// 남은 시간에 따른 변화
		TimeSpan diff = _end_time - DateTime.Now;

		// 10초 미만일 때 빠르게 깜빡이도록 시간에 따른 함수를 넣어준다
		if(diff.TotalSeconds < 10)
		{
			// Alpha follows (sin(t) + 1) / 2 of the remaining seconds t, which keeps it within 0
			// to 1. For example, t = 9 gives about 0.71 and t = 0 gives 0.5.
			_canvas_group.alpha = (Mathf.Sin((float)diff.TotalSeconds) + 1f) * 0.5f;
			if (diff.TotalSeconds <= 0)
			{
				// The end flag makes the notification go out only once; after that, Update leaves
				// the alpha as it is.
				_is_end = true;
				fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_Mission_Remove_Player_Buff) { _data_int1 = _data._key });
			}
		}
	}

	//-------------------------------------------------------------------------------------------------------
	public void Hide()
	{
		// Update overrides this alpha during the last 10 seconds until the buff ends.
		_canvas_group.alpha = 0f;
	}

	//-------------------------------------------------------------------------------------------------------
	public void Show()
	{
		_canvas_group.alpha = 1f;
	}

	//-------------------------------------------------------------------------------------------------------
	// @ info	Buff icon UI는 부모의 영향에 따른 이벤트 호출에 의해 재호출 될 수 있으므로 CreateTooltipTarget 에서 생성된 desc object의 부모를 활용한다
	private void _OnHandle_ShowTooltip()
	{
		fcUI_PlayerTooltip.p_instance.ShowNormalTooltip(_tooltipTarget, _data.GetDescription(_is_advertisement, _end_time), new Vector3(0f, 40f, 0f), _tooltipParent);
	}

	//-------------------------------------------------------------------------------------------------------
	private void _OnHandle_CloseTooltip()
	{
		fcUI_PlayerTooltip.p_instance.CloseTooltip();
	}
}
