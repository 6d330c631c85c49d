/*
 * Shows a damage-type icon for 1.5 seconds, then hides and destroys itself. The icon covers block,
 * dodge, skill cancel, CC resistance or debuff resistance. Awake finds the child parts and adds a
 * fade action. SetData configures the fade and the wave, loads the sprite, and destroys the object
 * for damage types that have no texture.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class fcBattleUI_DamageTypeText : MonoBehaviour
{
    private GameObject _goAction;
    private Image _imgDamageType;

    private float _lifeTime = 0f;
    private fcUI_FadeAction _actionFade = null;
    private fcUI_ClickAction_Wave _actionWave;

    private void Awake()
    {
        _goAction = fcUIUtil.FindChild(gameObject, "Main");
        fcUIUtil.FindComponent<Image>(gameObject, "DamageType", ref _imgDamageType, false);
        fcUIUtil.FindComponent<fcUI_ClickAction_Wave>(gameObject, "Main", ref _actionWave, false);
        _actionFade = gameObject.AddComponent<fcUI_FadeAction>();
    }

    /// <summary>
    /// _lifeTime starts at 0, so if SetData has not set it before the first Update, the object is
    /// hidden and destroyed.
    /// </summary>
    void Update()
    {
        if (_lifeTime > 0)
        {
            _lifeTime -= Time.deltaTime;
        }
        else
        {
            gameObject.SetActive(false);
            // Update stops once the object is inactive, so this delayed Destroy is scheduled only
            // once.
            Destroy(gameObject, 0.5f);
            return;
        }
    }

    public void SetData(Vector3 targetPosition, DamageType damageType)
    {
        string Key = GetTexttureName(damageType);

        // Damage types not listed in the switch yield an empty key, and the object is removed at
        // once.
        if (Key == string.Empty)
        {
            Destroy(gameObject);
            return;
        }

        _actionFade.isFadeIn = false;
        _actionFade.startDelay = 0f;
        _actionFade.startAlpha = 0f;
        _actionFade.animationSpeedPerSec = 2f;

        _actionWave._updatePower = 0.2f;

        // The countdown in Update hides the icon after this many seconds.
        _lifeTime = 1.5f;

        if (Key != string.Empty)
        {
            Sprite spr = fcResourceManager.Load<Sprite>(Key, fcE_Preload_Type.None, true);
            // If the sprite fails to load, the image keeps whatever sprite it already had.
            if (spr != null)
            {
                _imgDamageType.sprite = spr;
            }
        }
    }

    private string GetTexttureName(DamageType damageType)
    {
        switch (damageType)
        {
            // Critical and normal variants of block and dodge share one texture.
            case DamageType.Block:
            case DamageType.CriticalBlock:
                return AssetName.Ui_Battle.TEXTURE_NAME_BLOCK;
            case DamageType.Dodge:
            case DamageType.CriticalDodge:
                return AssetName.Ui_Battle.TEXTURE_NAME_DODGE;
            case DamageType.SkillCancel:
                return AssetName.Ui_Battle.TEXTURE_NAME_SKILL_BREAK;
            case DamageType.ResistanceCC:
                return AssetName.Ui_Battle.TEXTURE_NAME_RES_CC;
            case DamageType.ResistanceDebuff:
                return AssetName.Ui_Battle.TEXTURE_NAME_RES_DEBUFF;
        }

        return string.Empty;
    }
}
