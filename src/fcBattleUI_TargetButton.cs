/*
 * Drives a toggle button that turns enemy targeting in the battle manager on and off. It swaps the
 * button sprite and shows a tooltip while targeting is on. Awake wires the click handler and
 * forces the off state, and Start repeats that reset. Update forces the off state every frame
 * while the hero control cool time is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_TargetButton : MonoBehaviour {
	Button _btnTarget = null;
	Image _imgTarget = null;

	GameObject _tooltip = null;

	bool _isPressed = false;

	#region Monobehaviour
	void Awake() {
		fcUIUtil.FindComponent<Button>(gameObject, "BG", ref _btnTarget, false);
		fcUIUtil.FindComponent<Image>(gameObject, "BG", ref _imgTarget, false);

		if(_btnTarget) {
            _btnTarget.onClick.AddListener(_TogleTargetButton);
		}

		_tooltip = fcUIUtil.FindChild(gameObject, "ToolTipBg");

		CloseTooltip();
	}

	void Start() {
		_isPressed = false;		

		CloseTooltip();
	}

	void Update() {
		if(0f < fcSingleton<fcBattleManager>.Instance.heroControlCoolTime) {
			CloseTooltip();
		}
	}
	#endregion

	/// <summary>
	/// Clicks are ignored during cool time, so the state cannot flip while Update is forcing it
	/// off.
	/// </summary>
	void _TogleTargetButton() {		
		if(0f < fcSingleton<fcBattleManager>.Instance.heroControlCoolTime) {
			return;
		}

		_isPressed = !_isPressed;

		if(_tooltip) {
			_tooltip.SetActive(_isPressed);
		}

		_imgTarget.sprite = (_isPressed == false) ? fcResourceManager.Load<Sprite>("UIB_TargetButton", fcE_Preload_Type.None) : fcResourceManager.Load<Sprite>("UIB_TargetButton2", fcE_Preload_Type.None);

		fcSingleton<fcBattleManager>.Instance.p_isEnableEnemyTargetting = _isPressed;
	}

	/// <summary>
	/// Besides hiding the tooltip, this also resets the sprite and turns enemy targeting off.
	/// </summary>
	public void CloseTooltip() {
		_isPressed = false;

		if(_tooltip) {
			_tooltip.SetActive(_isPressed);
		}

		_imgTarget.sprite = fcResourceManager.Load<Sprite>("UIB_TargetButton", fcE_Preload_Type.None);

		fcSingleton<fcBattleManager>.Instance.p_isEnableEnemyTargetting = _isPressed;
	}
}
