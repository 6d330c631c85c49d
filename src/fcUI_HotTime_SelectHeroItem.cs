/*
 * A hero entry in the star gate selection list whose click posts a HotTime_SelectHero message
 * instead of toggling itself. The message carries the opposite of the _select marker's visibility
 * and the item itself. The popup decides, then calls UpdateSelectStatus, which shows _select per
 * IsSelected.
 */
using UnityEngine;

public class fcUI_HotTime_SelectHeroItem : fcUI_HeroItemBase
{
	[SerializeField]
	GameObject _select;
	
	fcUIButton _selectBtn;

	public float preferredHeight
	{
		get
		{
			return this.rectTransform.rect.height;
		}
	}

	protected override void _OnAwake()
	{
		base._OnAwake();

		_selectBtn = this.GetComponent<fcUIButton>();
		_selectBtn.onClick.AddListener(_OnClickSelect);
	}

	public override void SetData(ulong hero_no)
	{
		base.SetData(hero_no);
	}

	public override void UpdateSelectStatus(bool isSelect)
	{
		base.UpdateSelectStatus(isSelect);

		_select.SetActive(IsSelected);
	}

	public void AutoSelect()
	{
		_OnClickSelect();
	}

	void _OnClickSelect()
	{
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HotTime_SelectHero) { _data_bool1 = !_select.activeInHierarchy, _data_object = this});
	}

	public override void UpdateItem(ulong herono)
	{
		this.SetData(herono);
	}
}
