/*
 * A battle tooltip that sizes its background and itself to the description text's preferred size
 * plus a margin, with the width capped at the screen width. It reports that background size as its
 * preferred width and height.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_ToolTip : fcUI_ToolTipBase {
	[SerializeField] protected Image _imgBackground			= null;
	[SerializeField] protected Text _txtDescription			= null;

	[SerializeField] protected Vector2 _descriptionMargin	= Vector2.zero;
	protected Vector2 _descriptionSize						= Vector2.zero;

	#region FcUI_ToolTipBase
	public override float preferredWidth {
		get {
			// Zero without a background image; otherwise this is the size last set by
			// _ShowTooltip.
			return (_imgBackground == null) ? 0 : _imgBackground.rectTransform.sizeDelta.x;
		}
	}
	public override float preferredHeight {
		get {
			return (_imgBackground == null) ? 0 : _imgBackground.rectTransform.sizeDelta.y;
		}
	}
	#endregion

	#region MonoBehaviour
	protected virtual void Awake() {
		// The margin is set to 20 by 20 here, replacing any inspector value, and the text wraps
		// within the screen width minus that margin.
		_descriptionMargin = new Vector2(20f, 20f);

		if(_txtDescription) {
			_txtDescription.horizontalOverflow = HorizontalWrapMode.Wrap;
			_txtDescription.rectTransform.sizeDelta = new Vector2(Screen.width - _descriptionMargin.x, _txtDescription.rectTransform.sizeDelta.y);
		}
	}
	#endregion
	
	protected void _ShowTooltip_Base(string name, string desc) {
		base.ShowTooltip(name, desc);
	}

	protected virtual void _ShowTooltip(string name, string desc) {
		_ShowTooltip_Base(name, desc);

		if(_txtDescription) {
			_txtDescription.text = desc;

			_descriptionSize.x = _txtDescription.preferredWidth;
			_descriptionSize.y = _txtDescription.preferredHeight;
		}
		// Example: text preferring 300 by 80 with the 20 by 20 margin gives 320 by 100. Without a
		// text component, the last measured size is reused.
		var finalSize = _descriptionSize + _descriptionMargin;

		finalSize = new Vector2(Mathf.Min((float)Screen.width, finalSize.x), finalSize.y);

		if(_imgBackground) {
			_imgBackground.rectTransform.sizeDelta = finalSize;
		}

		rectTransform.sizeDelta = finalSize;
	}

	public override void ShowTooltip(string name, string desc) {
		_ShowTooltip(name, desc);

		SetOverScreen();
		ReleaseAutoClose();
	}
}
