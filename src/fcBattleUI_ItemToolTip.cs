using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 아이템의 이름과 설명을 툴팁으로 표시합니다.
/// </summary>
public class fcBattleUI_ItemToolTip : fcUI_ToolTipBase {

	public override float preferredWidth
	{
		get
		{
			return (this._txtBG == null) ? 0f : this._txtBG.rectTransform.sizeDelta.x;
		}
	}

	public override float preferredHeight
	{
		get
		{
			return (this._txtBG == null) ? 0f : this._txtBG.rectTransform.sizeDelta.y;
		}
	}

	[SerializeField]
	Text _txtItemName = null;

	[SerializeField]
	Text _txtDescription = null;

	[SerializeField]
	Image _txtBG = null;

	Vector2 _originBGSizeDelta = Vector2.zero;
	Vector2 _originTextSizeDelta = Vector2.zero;

	/// <summary>
	/// Sizes are recorded once so every resize starts from the prefab layout rather than the
	/// previous tooltip.
	/// </summary>
	private void Awake()
	{
		// BG 초기 사이즈 저장
		this._originBGSizeDelta = this._txtBG.rectTransform.sizeDelta;
		// 텍스트 초기 사이즈 저장
		this._originTextSizeDelta = this._txtDescription.rectTransform.sizeDelta;
	}

	/// <summary> 시리얼 번호에 해당하는 아이템의 툴팁을 표시합니다. 아이템이 없으면 툴팁을 닫습니다. </summary>
	/// <param name="serial_no">아이템 시리얼 번호</param>
	public override void ShowTooltip( ulong serial_no )
	{
		ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo( serial_no );
		// A missing item closes the tooltip instead of showing stale text.
		if( itemInfo == null ) DirectCloseTooltip();
		if( null != itemInfo )
		{
			this.ShowTooltip( ( int )itemInfo._key );
		}
	}

	public override void ShowTooltip(int key)
	{
		fcDataInfoItem itemInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( key, fcE_DATAINFO_TYPE.Item );
		if( itemInfo == null ) DirectCloseTooltip();
		if( null != itemInfo )
		{
			base.ShowTooltip( key );
			this._txtItemName.text = itemInfo._name;
			this._txtDescription.text = itemInfo._description;

			_ChangeTextSize();

			this.ReleaseAutoClose();
			this.SetOverScreen();
		}
	}

	public override void ShowTooltip( string name , string desc )
	{
		base.ShowTooltip(name,desc);
		this._txtItemName.text = name;
		this._txtDescription.text = desc;

		_ChangeTextSize();

		this.ReleaseAutoClose();
		this.SetOverScreen();
	}

	//! 색션 크기가 지정된 색션보다 크면 크기가 계산된 height 크기값과 비교하여 큰 것으로 사용합니다.
	private void _ChangeTextSize()
	{
		float textSectionHeight = this._txtDescription.preferredHeight; // 텍스트 섹션 넓이 계산
		Vector2 vTextSectionSize = this._txtDescription.rectTransform.sizeDelta; // 텍스트 섹션 넓이 접근 변수
		float upValue = 0f;
		if (textSectionHeight > this._originTextSizeDelta.y)
		{
			upValue = textSectionHeight - this._originTextSizeDelta.y;
			vTextSectionSize.y = textSectionHeight;
		}
		else
		{
			vTextSectionSize.y = this._originTextSizeDelta.y;
		}
		this._txtDescription.rectTransform.sizeDelta = vTextSectionSize;

		// BG Size Change
		Vector2 vBGSizeDelta = this._originBGSizeDelta;
		if (upValue > 0f)
		{
			vBGSizeDelta.y += upValue;
		}
		this._txtBG.rectTransform.sizeDelta = vBGSizeDelta;
	}
}
