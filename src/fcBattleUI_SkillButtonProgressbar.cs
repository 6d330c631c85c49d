/*
 * Exposes an Image's fill as a progress value from 0 to 1 mapped into [_min, _max], and passes its
 * sprite and enabled state through. The Image is fetched in Awake, so these properties work only
 * after Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class fcBattleUI_SkillButtonProgressbar : fcMono
{
    [SerializeField]
    private float		_min = 0;

    [SerializeField]
    private float		_max = 1.0f;

    private Image       _progress;
    private RectTransform _rect_transform;

    public RectTransform p_rect_transform
    {
        get 
        {
            if (_rect_transform == null)
            {
                _rect_transform = gameObject.GetComponent<RectTransform>();
            }
            return _rect_transform;
        }
    }
    /// <summary>
    /// Maps progress linearly: with _min 0.2 and _max 0.8, setting 0.5 gives fill 0.5, and reading
    /// fill 0.35 gives 0.25.
    /// </summary>
    public float p_progress
    {
        get
        {
            return (_progress.fillAmount - _min) / (_max - _min);
        }
        set
        {
            float sub_value = ((_max - _min) * value);
            _progress.fillAmount = _min + sub_value;
        }
    }
    public Sprite p_sprite 
    {
        get 
        {
            return _progress.sprite;
        }
        set 
        {
            _progress.sprite = value;
        }
    }

    public bool p_enabled
    {
        get
        {
            return _progress.enabled;
        }
        set
        {
            _progress.enabled = value;
        }
    }


    private void Awake()
    {
		_progress = gameObject.GetComponent<Image>();
    }
}
