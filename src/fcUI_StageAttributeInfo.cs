/*
 * Shows a stage feature's icon and, while its button is held down, a tooltip with the feature's
 * localized description; releasing the button closes it. The tooltip position comes from either
 * SetTooltipPos overload and stays at zero until one is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class fcUI_StageAttributeInfo : fcMono
{
	[SerializeField]
	private Image		_imgAttribute;
	[SerializeField]
	private fcUIButton	_btnAttribute;

	private Vector3	_tooltipPos = Vector3.zero;
	private string _desc = string.Empty;

	//-----------------------------------------
	void Awake()
	{
		if (_btnAttribute)
		{
			_btnAttribute.onPressDown.AddListener(_OnHandle_ShowTooltip);
			_btnAttribute.onPressUp.AddListener(_OnHandle_CloseTooltip);
		}
	}

	//-----------------------------------------
	public void SetTooltipPos(GameObject tooltipTarget, Vector3 addPos)
	{
		// The stored position is the target's local position plus the offset, read once at call
		// time.
		_tooltipPos = tooltipTarget.transform.localPosition + addPos;
	}

	//-----------------------------------------
	public void SetTooltipPos(Vector3 pos)
	{
		_tooltipPos = pos;
	}

	//-----------------------------------------
	public void SetData(fcStageFeatureInfo info)
	{
		// The description is resolved here, so a press shows the text from the most recent SetData
		// call.
		_desc = fcSingleton<fcGameText>.Instance.GetText(info._description);
		if (_imgAttribute)
		{
			_imgAttribute.sprite = fcResourceManager.Load<Sprite>(info._iconName);
		}
	}

	//-----------------------------------------
	private void _OnHandle_ShowTooltip()
	{
		fcUI_PlayerTooltip.p_instance.ShowNormalTooltip(null, _desc, _tooltipPos, null);
	}

	//-----------------------------------------
	private void _OnHandle_CloseTooltip()
	{
		fcUI_PlayerTooltip.p_instance.CloseTooltip();
	}
}
