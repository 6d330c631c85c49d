/*
 * Fills a portrait, a class icon and an attack-type badge from character data, and caches the
 * object's RectTransform in Awake for layout code. The hero overload looks up hero data by key and
 * forwards to the base-data overload, and does nothing when that lookup fails.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_MonsterInfo : MonoBehaviour
{
	[SerializeField] private Image _imgFace		= null;		// 초상화
	[SerializeField] private Image _imgClassType	= null;		// 직업유형(아이콘)
	[SerializeField] private Image	_imgAttackType	= null;		// 공격유형(뱃지)

	private RectTransform _rectTransform = null;
    public RectTransform rectTransform
    {
        get
        {
            return this._rectTransform;
        }
    }

	private void Awake()
	{
		this._rectTransform = gameObject.GetComponent<RectTransform>();
	}

	/// <summary>
	/// An image is set only when its field is assigned. The class and badge sprites are also
	/// skipped when loading returns nothing, so the previous sprite stays. The portrait loads
	/// asynchronously and the other two load synchronously.
	/// </summary>
	public void SetData( fcDataInfoCharacterBase characterData)
	{
		if( this._imgFace)
			fcUIUtil.UISpriteAsyncSet( characterData._icon, _imgFace);

		// 직업 타입 아이콘
		Sprite iconClass = fcResourceManager.Load<Sprite>( fcUIUtil.GetHeroClassIcon(characterData._heroClass));
		if( this._imgClassType && iconClass)
			this._imgClassType.sprite = iconClass;

		// 공격 타입 뱃지
		Sprite badgeAttack = fcResourceManager.Load<Sprite>( string.Format( "UI_Badge_{0}", characterData._attackType));
		if(this._imgAttackType && badgeAttack)
			this._imgAttackType.sprite = badgeAttack;
	}

	public void SetData( HeroInfo hero_info)
	{
        var heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( hero_info.hero_key, fcE_DATAINFO_TYPE.Hero); 
		if( heroData == null)
			return;
		
		SetData( heroData);

	}
}
