using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 전투중 장비에대한 툴팁을 출력
/// </summary>
public class fcBattleUI_EquipmentToolTip : fcUI_ToolTipBase
{
	#region  Var

	/// <summary>
	/// 아이템 이름
	/// </summary>
	[SerializeField]
	private Text _txtItemName;

	/// <summary>
	/// 표시될 효과
	/// </summary>
	[SerializeField]
	private GridLayoutGroup _grid;

	/// <summary>
	/// 표시될 효과 오브젝트
	/// </summary>
	[SerializeField]
	private GameObject _textItem;

	/// <summary>
	/// 백그라운드 사이드업(늘려주기위해)
	/// </summary>
	private RectTransform _bg_rect;

	/// <summary>
	/// 사이드업 처리시 사용될 시작백그라운드 높이
	/// </summary>
	private float _bg_rectHeight_origin;

	/// <summary>
	/// 사이드업 처리시 사용될 시작텍스트 높이
	/// </summary>
	private float _textRectHeight_origin;

	/// <summary>
	/// 현재 생성된 text 리스트
	/// </summary>
	private List<InTextItem> _lstInText = new List<InTextItem>();

	private StringBuilder _sbStatLabel = new StringBuilder();

	private StringBuilder _sbStatValue = new StringBuilder();

	#endregion  Var

	#region Method
	// Setter Getter 
	#region SetGet


	public override float preferredWidth
	{
		get
		{
			if (_bg_rect == null)
				return 0f;
			else
				return _bg_rect.sizeDelta.x;
		}
	}
	public override float preferredHeight
	{
		get
		{
			if (_bg_rect == null)
				return 0f;
			else
				return _bg_rect.sizeDelta.y;
		}
	}

	#endregion SetGet



	// MonoBehaviour
	#region MonoBehaviour


	private void Awake()
	{
		fcUIUtil.FindComponent<RectTransform>(base.gameObject, "BG", ref _bg_rect, false);
		// The unstretched background height, used as the floor when the tooltip grows for extra
		// stat rows.
		_bg_rectHeight_origin = _bg_rect.sizeDelta.y;

		// Four rows are pre-created and their label heights summed; the background only grows once
		// the visible rows are taller than these four.
		for (int i = 0; i < 4; i++)
		{
			var item = _AddItem();
			_textRectHeight_origin += item._StatLabel.rectTransform.sizeDelta.y;
		}
	}



	#endregion MonoBehaviour


	/// <summary>
	/// 동적으로 추가시킴(혹시 모를 상황을 대비하여)
	/// </summary>
	/// <returns></returns>
	InTextItem _AddItem()
	{
		// Extra rows are created on demand by _GetItem when all pooled rows are in use, and they
		// stay in the pool afterwards.
		var obj = UnityEngine.Object.Instantiate(original: _textItem);
		obj.transform.SetParent(_grid.transform, false);
		var new_ui = new InTextItem(obj);
		_lstInText.Add(new_ui);
		return new_ui;
	}

	/// <summary>
	/// 아이템 가져오기
	/// </summary>
	/// <returns></returns>
	InTextItem _GetItem()
	{
		// Returns the first row not in use, so rows are handed out in pool order after each Reset.
		var item = _lstInText.Find(match: x => !x._use);
		if (item == null)
		{
			item = _AddItem();
		}
		return item;
	}

	/// <summary>
	/// 표시중인 text의 높이 체크
	/// </summary>
	/// <returns></returns>
	float _TotalItemSizeY()
	{
		// Only rows in use count, so rows hidden by Reset do not stretch the background.
		float retValue = 0f;
		foreach(var x in _lstInText)
		{
			if (x._use == false)
				continue;
			if (x._StatLabel == null)
				continue;
			retValue += x._StatLabel.rectTransform.sizeDelta.y;
		}
		return retValue;
	}


	/// <summary>
	/// 방어구 툴팁 표시
	/// </summary>
	/// <param name="serial_no"></param>
	public override void ShowTooltip(ulong serial_no)
	{
		var data = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(serial_no);
		if (data == null)
		{	//장비 데이터가 없으면 종료
			DirectCloseTooltip();
			return;
		}

		var equipInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(data.key, fcE_DATAINFO_TYPE.Equipment);
		if (null == equipInfo)
		{	// 장비정보가 없으면 종료
			DirectCloseTooltip();
		}
		// If data is found but equipInfo is null, the tooltip is closed above and nothing is shown
		// here.
		if (data != null && equipInfo != null)
		{	// 장비정보가 둘 다 존재할 경우에만 보여준다.
			base.ShowTooltip(serial_no: serial_no);

			if(_txtItemName)
			{	// 이름 텍스트 출력
				_txtItemName.text = equipInfo._name;
			}

			// Every row is hidden and freed before the stats are refilled, so rows from the last
			// item never linger.
			_lstInText.ForEach(action: x => x.Reset());

			foreach (var x in data.stat_info)
			{
				if (x == null)
					continue;
				// Zero-valued stats get no row, so they neither show nor add height.
				if (x.value == 0f)
				{	// 수치가 0인 효과는 보여주지 않는다.
					continue;
				}

				// 장비 탑재 효과 종류를 가져온다.
				var type = (EquipmentStatType)x.type;

				// 텍스트 박스를 하나 가져온다.
				var item = _GetItem();
				if (item != null)
				{
					// 효과 이름은 시트에서 얻어온다.
					var statType = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentStatType_" + type.ToString(), true);
					item.Set(label: statType, number: x.GetValueString());
				}
			}

			if (_bg_rect != null)
			{   //배경 사이드 값 적용할 수 있는지
				// The amount by which the visible rows are taller than the four-row baseline.
				// Example: six rows of 30 against a 120 baseline gives 60, added to the stored
				// background height.
				float sizeUp_Value = _TotalItemSizeY() - _textRectHeight_origin;

				if(sizeUp_Value > 0f)
				{   //최소 값 체크
					// Anchoring and pivoting at the top centre makes the extra height extend
					// downward, keeping the top edge fixed.
					var pivot_Pos_Value = new Vector2(0.5f, 1f);
					_bg_rect.anchorMax = pivot_Pos_Value;
					_bg_rect.anchorMin = pivot_Pos_Value;
					_bg_rect.pivot = pivot_Pos_Value;
					var orgSize = _bg_rect.sizeDelta;
					var upValue = _bg_rectHeight_origin + sizeUp_Value;
					_bg_rect.sizeDelta = new Vector2(orgSize.x, Mathf.Max(_bg_rectHeight_origin, upValue));
				}
				else
				{	//없다면 원위치
					// With no overflow the background goes back to centre anchoring and its stored
					// height.
					var pivot_Pos_Value = Vector2.one / 2f;
					_bg_rect.anchorMax = pivot_Pos_Value;
					_bg_rect.anchorMin = pivot_Pos_Value;
					_bg_rect.pivot = pivot_Pos_Value;
					var orgSize = _bg_rect.sizeDelta;
					_bg_rect.sizeDelta = new Vector2(orgSize.x, _bg_rectHeight_origin);
				}
			}
			ReleaseAutoClose();
			SetOverScreen();
		}
	}

	/// <summary>
	/// Shows option-count text for an equipment key rather than an owned item; the background size
	/// is not recalculated here.
	/// </summary>
	public override void ShowTooltip(int key)
	{
		var EquipInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(key, fcE_DATAINFO_TYPE.Equipment);
		if (null == EquipInfo)
		{	// 장비정보가 없으면 종료
			DirectCloseTooltip();
		}
		else
		{
			base.ShowTooltip(key);

			if (_txtItemName)
			{   // 이름 텍스트 출력
				_txtItemName.text = EquipInfo._name;
			}

			_lstInText.ForEach(action: x => x.Reset());
			
			// 장비 탑재될 수 있는 효과(잠재옵션 갯수) 최소, 최대값 표시
			if (EquipInfo._optionMinNum != EquipInfo._optionMaxNum)
			{
				// The two calls below fill placeholders in shared text that p_temp_text later
				// reads, so they must come before item.Set.
				fcGameText.SetText("UI_EquipmentToolTip_OptionNumRange");
				fcGameText.Replace("{MinValue}", EquipInfo._optionMinNum.ToString());
				fcGameText.Replace("{MaxValue}", EquipInfo._optionMaxNum.ToString());
			}
			else
			{
				fcGameText.SetText("UI_EquipmentToolTip_OptionNum");
				fcGameText.Replace("{Value}", EquipInfo._optionMinNum.ToString());
			}

			// 텍스트 박스를 하나 가져온다.
			var item = _GetItem();
			if (item != null)
			{
				item.Set( label: fcGameText.p_temp_text, number: string.Empty );
			}

			ReleaseAutoClose();
		}
	}

	#endregion Method




	#region InText

	/// <summary>
	/// 툴팁 데이터 저장용
	/// </summary>
	internal class InTextItem
	{
		internal GameObject _obj;
		internal Text _StatLabel;
		internal Text _StatValue;
		internal bool _use;

		public InTextItem(GameObject obj)
		{
			_obj = obj;
			_StatLabel		= fcUIUtil.FindComponent<Text>( _obj, "EquipText"		);
			_StatValue		= fcUIUtil.FindComponent<Text>( _obj, "EquipNumber"		);
			_use = false;
		}

		
		/// <summary>
		/// Marks the row as in use, so _GetItem skips it and _TotalItemSizeY counts it.
		/// </summary>
		public void Set(string label, string number)
		{
			_obj.gameObject.SetActive(true);
			_StatLabel.text = label;
			_StatValue.text = number;
			_use = true;
		}

		public void Reset()
		{
			_use = false;
			_obj.gameObject.SetActive(false);
		}

	}

	#endregion
}
