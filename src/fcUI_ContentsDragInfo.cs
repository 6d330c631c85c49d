/*
 * Fills a drag preview panel with an icon, a name and an optional description. Each SetData
 * overload reads one kind of source: a content type, a company product or a shop entry. For a shop
 * entry selling a fixed hero, a hero info widget is placed over a nearly invisible icon.
 * ClearHeroDragInfo removes that widget before the product or shop overloads fill the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_ContentsDragInfo : fcMono
{
	[SerializeField]
	private Image _imgContentsIcon;

	[SerializeField]
	private Text _txtContentsName;

	[SerializeField]
	private GameObject _goContentDescriptionBG;

	[SerializeField]
	private Text _txtContentDescription;

	private fcUI_HeroCommonInfo _heroDragInfo;

	public fcUI_ContentsDragInfo()
	{
	}

	public void SetData(CONTENT_TYPE content_type)
	{
		// Count is not a real content type and leaves the panel unchanged.
		if (content_type == CONTENT_TYPE.Count)
		{
			return;
		}
		if (this._imgContentsIcon)
		{
			this._imgContentsIcon.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetContentsIconName(content_type), fcE_Preload_Type.None, true);
		}
		if (this._txtContentsName)
		{
			// The name key is built from the enum name, for example UI_UnlockContents_ followed by
			// the value's name.
			this._txtContentsName.text = fcSingleton<fcGameText>.Instance.GetText(string.Concat("UI_UnlockContents_", content_type), true);
		}
		// Content types show no description box.
		fcUIUtil.SetActive(this._goContentDescriptionBG, false);
	}

	public void SetData(fcDataInfoCompanyProduct companyProductData)
	{
		if (companyProductData == null)
		{
			return;
		}
		this.ClearHeroDragInfo();
		if (this._imgContentsIcon)
		{
			this._imgContentsIcon.sprite = fcResourceManager.Load<Sprite>(companyProductData.resicon, fcE_Preload_Type.None, true);
			this._imgContentsIcon.color = Color.white;
		}
		if (this._txtContentsName)
		{
			this._txtContentsName.text = companyProductData._name;
		}
		if (this._txtContentDescription)
		{
			this._txtContentDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_UnlockDesc_Making", true);
		}
		fcUIUtil.SetActive(this._goContentDescriptionBG, true);
	}

	/// <summary>
	/// Destroys the hero widget created for a fixed-hero shop entry and drops the reference, so a
	/// later call cannot reach the destroyed object.
	/// </summary>
	private void ClearHeroDragInfo()
	{
		if (this._heroDragInfo)
		{
			UnityEngine.Object.Destroy(this._heroDragInfo.gameObject);
			this._heroDragInfo = null;
		}
	}

	public void SetData(fcDataInfoShop shopData)
	{
		this.ClearHeroDragInfo();
		if (shopData._product_type != ProductType.FixedHero)
		{
			if (this._imgContentsIcon)
			{
				this._imgContentsIcon.color = Color.white;
			}
			fcUIUtil.UISpriteAsyncSet(shopData._product_res_img, this._imgContentsIcon, fcE_Preload_Type.Main, null);
		}
		else if (this._imgContentsIcon)
		{
			// Alpha 0.01 keeps the icon object active as the hero widget's parent while hiding its
			// own sprite.
			this._imgContentsIcon.color = new Color(1f, 1f, 1f, 0.01f);
			ShopFixedHeroProductInfo shopFixedHeroProductInfo = fcSingleton<fcPlayerInfo>.Instance.GetShopFixedHeroProductInfo(shopData._key);
			// Without fixed-hero info, only the faded icon remains.
			if (shopFixedHeroProductInfo != null)
			{
				GameObject gameObject = null;
				// Each call creates a hero widget under the icon; any earlier one is removed
				// first.
				fcUIUtil.CreateUIInstanceObject(out gameObject, fcResourceManager.LoadPrefab(AssetName.Prefab.HERO_COMMON_INFO, fcE_Preload_Type.None, true), this._imgContentsIcon.gameObject, string.Empty);
				this._heroDragInfo = fcUIUtil.CreateComponent<fcUI_HeroCommonInfo>(gameObject);
				// Resets the position and scale so the new widget sits centred at its natural size
				// inside the icon.
				this._heroDragInfo.rectTransform.anchoredPosition3D = Vector3.zero;
				this._heroDragInfo.rectTransform.localScale = Vector2.one;
				this._heroDragInfo.SetData((int)shopFixedHeroProductInfo._hero_key, false, 0);
			}
		}
		if (this._txtContentsName)
		{
			this._txtContentsName.text = shopData._product_name;
		}
		if (this._txtContentDescription)
		{
			this._txtContentDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_UnlockDesc_BuyShopProduct", true);
		}
		fcUIUtil.SetActive(this._goContentDescriptionBG, true);
	}
}
