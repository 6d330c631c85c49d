/*
 * Fills a grid of product slots for one company and counts how many of them can be started now.
 * SetData binds the company, passes it to the NPC speech component and sets the title.
 * RefreshCompanyItemList then reuses existing children by position, instantiates the result-item
 * prefab for any extra slot and destroys surplus children from the end. RefreshCompanyItemList,
 * UpdateProduct and UpdateProductAll each recompute the startable count and store it in the player
 * info under the company key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_CompanyGroupItem : fcUI_GridLayoutGroup
{ 
	protected fcDataInfoCompany			_companyData;
    protected fcUI_Company_NpcMent 		_scNpcMent;
	protected List<fcUI_CompanyItem>	_lstCompanyItem = new List<fcUI_CompanyItem>();
	private int 						_canMakeProductCount;
	////////////////////////////////////////////////////////////////////////////////////////////////
	//Method
	////////////////////////////////////////////////////////////////////////////////////////////////
	public int compnayKey
	{
		get
		{
			return _companyData != null ? _companyData._key : 0;
		}
	}
	public int canMakeProductCount
	{
		get
		{
			return _canMakeProductCount;
		}
	}

	protected override void Awake()
    {
        base.Awake();

		///NPC
		_scNpcMent = gameObject.GetComponentInChildren<fcUI_Company_NpcMent>();
    }
    
    public override void AddScrollItem(GameObject goChild)
    {
		// Every child goes into _lstChildren, but only children carrying fcUI_CompanyItem reach
		// _lstCompanyItem, so the two lists can differ in length.
		_lstChildren.Add(goChild.GetComponent<RectTransform>());
		fcUIUtil.ChangeParent(goChild, _contentTransform.gameObject);
		fcUI_CompanyItem scCompanyItem = goChild.GetComponent<fcUI_CompanyItem>();
        if (scCompanyItem == null)
        {
            return; 
        }
        _lstCompanyItem.Add(scCompanyItem);
    }
    /// <summary>
    /// Matches the child by instance ID, removes it from both lists and unparents it; destroying
    /// the GameObject is left to the caller.
    /// </summary>
    public override void DetachScrollItem(GameObject goChild)
    {
        RectTransform findChild = _lstChildren.Find(delegate (RectTransform child)
        {
            return child.GetInstanceID() == goChild.GetComponent<RectTransform>().GetInstanceID();
        });

        fcUI_CompanyItem scCompanyItem = _lstCompanyItem.Find(delegate (fcUI_CompanyItem child)
        {
            return child.GetInstanceID() == goChild.GetComponent<fcUI_CompanyItem>().GetInstanceID();
        });

        _lstCompanyItem.Remove(scCompanyItem);
        _lstChildren.Remove(findChild);
        goChild.transform.SetParent(null);
    }

    public void SetData(fcDataInfoCompany companyData)
    {
        if (companyData == null)
        {
            return;
        }

        _companyData = companyData;

        if (_scNpcMent)
        {
			_scNpcMent.SetData(_companyData);
		}
        
        if (_txtTitleLabel)
        {
            _txtTitleLabel.text = _companyData._name;
        }
	}
	public void RefreshCompanyItemList(bool isUpdatePosition = false)
	{
		// Counts only slots whose product data was found, so children are indexed densely while i
		// keeps the real slot index; with slotNum 3 and slot 1 missing, two children exist, bound
		// to slots 0 and 2.
		int currentSlotCount = 0;
		if(_companyData != null)
		{
			GameObject prefab = fcResourceManager.LoadPrefab(AssetName.Prefab.COMPANY_RESULT_ITEM);
			for (int i = 0; i < _companyData.slotNum; ++i)
			{
				int companyProductKey = _companyData.slotProductKey[i];
				fcDataInfoCompanyProduct companyProductData = fcDataManager.Instance.GetDataInfo<fcDataInfoCompanyProduct>(companyProductKey, fcE_DATAINFO_TYPE.CompanyProduct);
				if (companyProductData == null)
					continue;
				
				fcUI_CompanyItem scItem = null;
				if (currentSlotCount < _lstChildren.Count)
				{
					scItem = _lstChildren[currentSlotCount].GetComponent<fcUI_CompanyItem>();
				}
				else
				{
					// create child
					var goNewItem = GameObject.Instantiate(prefab);
					// The new instance sits at (1000,1000,1000) until AddScrollItem reparents it
					// into the content transform.
					goNewItem.transform.position = Vector3.one * 1000f;
					goNewItem.transform.localScale = Vector3.one;
					scItem = goNewItem.GetComponent<fcUI_CompanyItem>();
					if (scItem == null)
					{
						scItem = goNewItem.AddComponent<fcUI_CompanyItem>();
					}
					AddScrollItem(goNewItem);
				}

				scItem.SetData(_companyData, companyProductData, i);
				currentSlotCount++;
			}
		}
		CalCanMakeProductCount();
		// Removes children from the end until only the bound slots remain, detaching each one
		// before destroying it.
		if (currentSlotCount < _lstChildren.Count)
		{
			while (_lstChildren.Count != currentSlotCount)
			{
				var goDelete = _lstChildren[_lstChildren.Count - 1].gameObject;
				DetachScrollItem(goDelete);
				GameObject.Destroy(goDelete);
			}
		}
		if (isUpdatePosition)
		{
			// The coroutine is started by name, so a coroutine called UpdateChildrenPosition has
			// to exist on this component or its base.
			StartCoroutine("UpdateChildrenPosition");
		}
	}

    protected override void OnEnable()
    {
        // Sends RefreshStatus to the making tab whenever this group becomes visible.
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Npc_Making, (int)fcUI_Company_MakingPanel.fcE_Sub_Type.RefreshStatus);
		if (_scNpcMent != null)
		{
			_scNpcMent.UpdateStatus();
		}
	}
	public void UpdateProduct(int productKey)
	{
		// Only the first item with this product key is refreshed.
		var targetItem = _lstCompanyItem.Find(delegate(fcUI_CompanyItem child)
		{
			return child.productKey == productKey;
		});
		if (targetItem != null)
		{
			targetItem.UpdateSlot();
		}
		if (_scNpcMent != null)
		{
			_scNpcMent.UpdateStatus();
		}
		CalCanMakeProductCount();
	}
	public void UpdateProductAll()
	{
		for (int i = 0; i < _lstCompanyItem.Count; ++i)
		{
			_lstCompanyItem[i].UpdateSlot();
		}
		if (_scNpcMent != null)
		{
			_scNpcMent.UpdateStatus();
		}
		CalCanMakeProductCount();
	}
	////////////////////////////////////////////////////////////////////////////////////////////////
	//Private
	////////////////////////////////////////////////////////////////////////////////////////////////
	private void CalCanMakeProductCount()
	{
		// A slot counts only if the player has no production info for its product, it has enough
		// materials and it is not locked.
		_canMakeProductCount = 0;
		for (int i = 0; i < _lstCompanyItem.Count; ++i)
		{
			if (	fcSingleton<fcPlayerInfo>.Instance.GetCompanyProductInfo(_lstCompanyItem[i].productKey) == null
				&& 	_lstCompanyItem[i].IsHaveMaterial() 
				&& !_lstCompanyItem[i].IsLock())
			{
				_canMakeProductCount++;
			}
		}
		fcSingleton<fcPlayerInfo>.Instance.SetCanMakeProductCount(compnayKey, _canMakeProductCount);
	}
}
