/*
 * Button for one continent and region in the stage boss lobby; clicking it sends a Refresh message
 * carrying its continent and region to the stage boss popup. It also fades a selection frame in or
 * out through SetFrameAlpha and keeps a "new" badge counter that IncreaseNewCount raises and
 * ResetNewCount clears. Awake hides the badge and hooks the click, so those serialized references
 * must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_StageBossButton : MonoBehaviour {
  [SerializeField] private int _continent;
  [SerializeField] private int _region;

  [SerializeField] private fcUIButton _button_shortcut;
  private fcUI_ClickAction_Wave _wave_shortcut;

  [SerializeField] private fcTweenCanvasGroupFade _select_frame;

  [SerializeField] private GameObject _new_tag_object;
  [SerializeField] private Text _new_tag_text;

  private int _new_count;

  public int p_continent { get { return _continent; } }
  public int p_region { get { return _region; } }  
  public int p_new_count { get { return _new_count; } }

  private void Awake()
  {
    fcUIUtil.SetActive(_new_tag_object, false);

    _button_shortcut.onClick.AddListener(_Click);
    _wave_shortcut = _button_shortcut.GetComponent<fcUI_ClickAction_Wave>();
  }

  private void _Click()
  {
    fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_StageBoss, (int)fcUI_StageBossLobbyPopup.fcE_Sub_Type.Refresh, _continent, _region);
  }

  public void SetFrameAlpha(bool active, bool immediatly)
  {
    float alpha = active ? 1 : 0;

    // Does nothing when the frame already has the requested alpha, so repeated calls with the same
    // state start no animation.
    if (_select_frame._target.alpha != alpha)
    {
      _select_frame._startValue = active ? 0 : 1;
      _select_frame._targetValue = active ? 1 : 0;

      if (immediatly)
      {
        // Sets the alpha directly to 1 or 0 with no tween.
        _select_frame._target.alpha = _select_frame._targetValue;
      }
      else
      {
        // Tweens between the start and target values set above: 0 to 1 when selecting, 1 to 0 when
        // deselecting.
        _select_frame.PlayAnimation();
      }
    }
  }

  public void ResetNewCount()
  {
    // The count and the badge are cleared together, so the next increase starts again from 1.
    _new_count = 0;
    _new_tag_object.SetActive(false);
  }

  public void IncreaseNewCount()
  {
    // Each call adds one and shows the badge with the new total, so a third call displays "3".
    _new_count++;
    _new_tag_object.SetActive(true);
    _new_tag_text.text = _new_count.ToString();
  }

}
