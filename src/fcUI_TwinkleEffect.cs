/*
 * Builds a ring of _effectCount image children spaced evenly on a circle of radius _effectRange
 * around this object, each showing _sprEffect at _effectSize, optionally scaled by
 * fcUIUtil.ComputeScreenRate(1280, 720). Each child and the whole body can also get an
 * fcUI_ActionRotate with its own rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_TwinkleEffect : MonoBehaviour 
{
    public Sprite _sprEffect = null;
    public Vector2 _effectSize = new Vector2(32f, 32f);
    public float _effectRange = 0f;
    public int _effectCount = 1;
    public float _rotateEffectRate = 1.0f;
    public float _rotateEffectBodyRate = 0.2f;
    public bool _isUpdateScreenRate = true;
	
	void Awake()
	{
        // Clamped to 1 to 360 before Start divides by it, so the spacing never divides by zero.
        _effectCount = Mathf.Clamp(_effectCount, 1, 360);
	}

    // Use this for initialization
    void Start()
    {
        // Degrees between neighbours; for example 4 effects give 90° steps at 0°, 90°, 180° and
        // 270°, and with radius 0 they all sit at the centre.
        float NumOfRing = 360.0f / _effectCount;
        float Radius = _effectRange;

        Vector2 effectSize = new Vector2();

        if (_isUpdateScreenRate)
        {
            effectSize = _effectSize * fcUIUtil.ComputeScreenRate(1280.0f, 720.0f);
        }
        else
        {
            effectSize = _effectSize;
        }
        
        for (int i = 0; i < _effectCount; ++i)
        {
            GameObject objEffect = new GameObject("Effect_" + i.ToString());
            RectTransform rectEffect = objEffect.AddComponent<RectTransform>();
            Image imageEffect = objEffect.AddComponent<Image>();

            imageEffect.sprite = _sprEffect;

            if(_rotateEffectRate != 0.0f)
            {
                fcUI_ActionRotate actRotate = objEffect.AddComponent<fcUI_ActionRotate>();
                actRotate._rotatePower = _rotateEffectRate;
            }

            // Parenting comes first so the position, scale and size set next are in this object's
            // local space.
            objEffect.transform.parent = this.gameObject.transform;
            rectEffect.anchoredPosition3D = new Vector3(Mathf.Cos(i * NumOfRing * Mathf.Deg2Rad) * Radius, Mathf.Sin(i * NumOfRing * Mathf.Deg2Rad) * Radius, 0f);
            rectEffect.localScale = new Vector3(1f, 1f, 1f);
            rectEffect.sizeDelta = effectSize;
        }
        
        // A zero rate adds no rotation component to the body.
        if(_rotateEffectBodyRate != 0.0f)
        {
            fcUI_ActionRotate actRotate = gameObject.AddComponent<fcUI_ActionRotate>();
            actRotate._rotatePower = _rotateEffectBodyRate;
        }
    }
}
