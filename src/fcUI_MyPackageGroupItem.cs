/*
 * Keeps a reusable grid of package rows in step with the player's package list. RefreshList
 * records the product keys, fills existing rows or creates rows from the prefab up to the
 * instantiate limit, then sizes the panel. As the base grid recycles rows, OnUpdateItem rebinds
 * each row from the key stored at its index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_MyPackageGroupItem : fcUI_ReuseGridLayoutGroup
{
	[SerializeField]	protected string	_dragResourceName = "UI_MyPackageListItem";

	List<fcUI_MyPackageListItem> 	_lstPackageInfoItem 	= new List<fcUI_MyPackageListItem>();
	List<int>						_lstPackage_productKey 	= new List<int>();

	public override void AddScrollItem( GameObject goChild)
	{
		base.AddScrollItem( goChild);

		_lstPackageInfoItem.Add( goChild.GetComponent<fcUI_MyPackageListItem>());
	}

	public void RefreshList( List<fc_MyPackageInfo> lstPackageInfo)
	{
		GameObject goDragInfoPrefab = fcResourceManager.LoadPrefab( _dragResourceName);

		// Without the prefab nothing changes, not even the stored keys.
		if( goDragInfoPrefab == null)
			return;

		_lstPackage_productKey.Clear();

		InitScrollItem( lstPackageInfo.Count);

		// First data index for the rows already built: current item number minus the number of
		// children, floored at zero.
		int startIndex 	= UnityEngine.Mathf.Max( currentItemNo - lstChildren.Count, 0);
		// The smaller of the data count and the instantiate limit.
		int count 		= maxCount 					> instantiateItemCount ? instantiateItemCount : maxCount;

		for( int i = 0; i < maxCount; i++ )
		{
			_lstPackage_productKey.Add( lstPackageInfo[i].p_Productkey);
		}

		for( int i = 0; i < count; i++ )
		{
			fcUI_MyPackageListItem dragInfo = null;

			if ( i < _lstPackageInfoItem.Count )
			{
				dragInfo = _lstPackageInfoItem.Find( item => item.index == startIndex);
			}
			else
			{
				GameObject goDragInfo = null;

				fcUIUtil.CreateUIInstanceObject( out goDragInfo, goDragInfoPrefab, null);

				dragInfo = goDragInfo.GetComponent<fcUI_MyPackageListItem>();

				AddScrollItem( goDragInfo);
			}

			if ( dragInfo != null )
			{
				// Rows past the end of the data are hidden. Only active rows receive data and
				// advance startIndex.
				dragInfo.gameObject.SetActive( maxCount > startIndex);

				if ( dragInfo.IsActiveSelf == true)
				{
					dragInfo.SetData( lstPackageInfo[ startIndex]);

					startIndex++;
				}
			}
		}

		_UpdatePanelSize(maxCount);
	}

	public override void OnUpdateItem( int index, ScrollItem obj)
	{
		base.OnUpdateItem( index, obj);

		if ( obj.IsActiveSelf == true && _lstPackage_productKey.Count > index )
		{
			obj.UpdateItem( (ulong)_lstPackage_productKey[index]);
		}
	}
}
