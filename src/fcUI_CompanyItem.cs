/*
 * Drives one production slot: it shows the icon, the name and one of five states, and it handles
 * taps. SetData stores the company, product and slot index, then SetTimeText chooses the state
 * from the player's production info: finished, working, locked, short of materials or ready to
 * make. While the slot is working it reschedules itself every half second through Invoke, updating
 * the remaining time, the carat price for instant completion and the crafted count. A tap claims a
 * finished product, offers carat completion for one still running, or opens the making popup when
 * nothing is running.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class fcUI_CompanyItem : fcMono, fcUI_IDataInfo
{
	////////////////////////////////////////////////////////////////////////////////////////////////
	//Variable
	////////////////////////////////////////////////////////////////////////////////////////////////
	#region Custom feild
	// 기본.
	[SerializeField] private Image 		_imgBackground;
	[SerializeField] private Image 		_imgProductIcon;
	[SerializeField] private Text 		_txtAmount;
	[SerializeField] private Text 		_txtProductName;

	// 작업대기 상태.
	[SerializeField] private GameObject _goMakeMenu;
	[SerializeField] private Text 		_txtMake;

	// 진행 상태.
	[SerializeField] private GameObject _goCoverWorking;
	[SerializeField] private GameObject _goWorkingMenu;
	/// <summary>
	/// Found among the working menu's children in Awake; it stays null when there is no working
	/// menu.
	/// </summary>
	private Animator _workingAnimator;
	[SerializeField] private Text		_amount_text;
	[SerializeField] private Text 		_txtRemainTime;
	[SerializeField] private Text 		_txtPriceDesc;
	[SerializeField] private Text 		_txtPriceValue;

	// 완료 상태.
	[SerializeField] private GameObject _goRewardMenu;
	[SerializeField] private GameObject _goRewardEffect;
	[SerializeField] private Text 		_txtReward;

	// 재료 부족 상태.
	[SerializeField] private GameObject _goDisableMenu;
	[SerializeField] private Text 		_txtDisable;

	// 잠김 상태
	[SerializeField] private GameObject _goLockMenu;
	[SerializeField] private Text 		_txtLock;

	private fcUIButton					_btnSelect;

	private fcDataInfoCompany 			_companyData;
	private fcDataInfoCompanyProduct 	_companyProductData;
	private int							_slotIndex;
	/// <summary>
	/// Set on each tap and on each working refresh; ConfirmCarat sends whatever value it holds when
	/// OK is pressed.
	/// </summary>
	private uint 						_carat; // 즉시완료 보석
	#endregion

	////////////////////////////////////////////////////////////////////////////////////////////////
	//Method : unity 
	////////////////////////////////////////////////////////////////////////////////////////////////
	#region FC Inteface

	public int productKey
	{
		get
		{
			return _companyProductData == null ? 0 : _companyProductData._key;
		}
	}

	public int p_data_key 
	{
		get 
		{ 
			return productKey;
		}
	}
	#endregion
	#region Unity Life Cycle
	private void Awake()
	{
		if(_txtPriceDesc != null)
		{
			_txtPriceDesc.text = fcGameText.Instance.GetText("UX_Company_ImmediatelyComplete");
		}
		if (_txtMake != null)
		{
			_txtMake.text = fcGameText.Instance.GetText("UX_Company_MakeItem");
		}
		if (_txtReward != null)
		{
			_txtReward.text = fcGameText.Instance.GetText("UX_CompanyProduct_Complete");
		}
		if (_txtDisable != null)
		{
			_txtDisable.text = fcGameText.Instance.GetText("UX_Company_NotEnoughMaterial");
		}
		if (_goWorkingMenu != null)
		{
			_workingAnimator = _goWorkingMenu.transform.GetComponentInChildren<Animator>();
		}
		// The state menus start hidden; SetTimeText later turns on the one that matches the slot
		// state.
		fcUIUtil.SetActive(_goMakeMenu, false);
		fcUIUtil.SetActive(_goCoverWorking, false);
		fcUIUtil.SetActive(_goWorkingMenu, false);
		fcUIUtil.SetActive(_goLockMenu, false);
		fcUIUtil.SetActive(_goDisableMenu, false);
		// Awake expects an fcUIButton on the same GameObject, and the click listener is added once
		// here.
		_btnSelect = this.gameObject.GetComponent<fcUIButton>();
		_btnSelect.onClick.AddListener(_OnHandle_SelectItem);
		_btnSelect.soundNamePressRelease = fcSoundManager.Instance.GetFileName(fcE_SOUND_TYPE.COMMON_CONTENTS_SELECT);
	}


	#endregion

	////////////////////////////////////////////////////////////////////////////////////////////////
	//Method
	////////////////////////////////////////////////////////////////////////////////////////////////
	public void SetData(fcDataInfoCompany companyData, fcDataInfoCompanyProduct companyProductData, int slotIndex)
	{
		_companyData 			= companyData;
		_companyProductData 	= companyProductData;
		_slotIndex				= slotIndex;
        if (_imgProductIcon)
		{
			fcUIUtil.UISpriteAsyncSet(companyProductData.resicon, _imgProductIcon);
        }
		if (_txtProductName)
		{
			_txtProductName.text = companyProductData._name;
		}
        if (_imgBackground)
        {
            _imgBackground.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Main.COMPANY_SLOT_BG);
        }
		if (_txtLock != null)
		{
			// fcGameText builds text in a shared buffer: SetText loads the template, Replace edits
			// it and p_temp_text reads the result, so these calls must stay in this order.
			fcGameText.SetText("UX_Company_UnLock");
			// Fills the template with the level needed to open this slot.
			fcGameText.Replace("{Value}", _companyData.slotOpenRepuLv[_slotIndex].ToString());
			_txtLock.text = fcGameText.p_temp_text;
		}
		SetTimeText();
    }

	private uint GetImmediatelyCompleteCarat(TimeSpan ts)
	{
		// Rounds the remaining time up to whole units of the configured carat time and charges the
		// configured carat per unit; with 130 s left, 60 s per unit and 5 carat per unit,
		// ceil(2.17) gives 3 units, so 15 carat.
		return (uint)(Mathf.Ceil((float)ts.TotalSeconds / fcDataManager.Instance._other_data._company_InstantCompleteCaratTime)
				* (float)fcDataManager.Instance._other_data._company_InstantCompleteCarat);
	}

	private void _OnHandle_SelectItem()
	{
		var scCompanyProduct = fcPlayerInfo.Instance.GetCompanyProductInfo(_companyProductData._key);
		if (scCompanyProduct != null)
		{
			var ts = scCompanyProduct.p_Remain_time_span;
			// Zero or negative remaining time means the production is done, so the tap asks the
			// server to hand it over.
			if (ts.TotalSeconds <= 0)
			{
                fcNetManager.Instance.m_packetHanlder_Company.GetCompletedCompanyProductReq(_companyProductData._key);
            }
            else
			{
				_carat = GetImmediatelyCompleteCarat(ts);
				string buffer = string.Empty;
				// When the player cannot afford it, a message shows the cost and the balance with
				// no confirm callback, and nothing is sent.
				if (fcPlayerInfo.Instance.CurrentCarat < _carat)
				{
                    buffer = fcGameText.Instance.GetText("UI_PaymentError_NotEnoughCarat");
                    buffer = buffer.Replace("{CostCarat}", _carat.ToString());
                    buffer = buffer.Replace("{HaveCarat}", fcPlayerInfo.Instance.CurrentCarat.ToString());
                    fcUIManager.Instance.ShowMessageBox(buffer, fcE_MESSAGEBOX_TYPE.OKCANCEL, null);
					return;
				}

				buffer = fcGameText.Instance.GetText("UX_Company_ImmediatelyCompleteMsg");
				buffer = buffer.Replace("{carat}", _carat.ToString());
				// The request is sent only from ConfirmCarat, and only after the player presses
				// OK.
				fcUIManager.Instance.ShowMessageBox(buffer, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmCarat);
			}
		}
		else
        {
			// No production is running for this product, so the tap opens the making popup with
			// the company, slot and product.
			var param = new fcUI_CompanyResultItemPopup.Info();
			param._company_data				= _companyData;
			param._slot_no					= _slotIndex;
			param._company_product_data			= _companyProductData;
			fcUIManager.Instance.OpenUI(fcE_UI_Type.Popup_Npc_Making_Result, param, fcE_Canvas_SortOrder.Popup);
		}
    }
	
	private void UpdateTime()
	{
		SetTimeText();
	}

    private void SetTimeText()
	{
        int companyProductKey   = (_companyProductData == null ? 0 : _companyProductData._key);
        var scCompanyProduct    = fcPlayerInfo.Instance.GetCompanyProductInfo(companyProductKey);
        if (scCompanyProduct != null)
		{
			fcUIUtil.SetActive(_goLockMenu, false);
			fcUIUtil.SetActive(_goDisableMenu, false);
			fcUIUtil.SetActive(_goMakeMenu, false);
			TimeSpan ts = scCompanyProduct.p_Remain_time_span;
			// Less than one second left is drawn as finished.
			if (ts.TotalSeconds < 1)//완료
			{
				fcUIUtil.SetActive(_goWorkingMenu, false);
				fcUIUtil.SetActive(_goCoverWorking, false);
				fcUIUtil.SetActive(_goRewardMenu, true);
				fcUIUtil.SetActive(_goRewardEffect, true);
				if (_imgBackground)
				{
					// The sprite is reloaded only when its name differs, so repeated refreshes
					// don't load it again.
					if (_imgBackground.sprite.name != AssetName.Ui_Main.COMPANY_SLOT_FINISH)
					{
						_imgBackground.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Main.COMPANY_SLOT_FINISH);
					}
				}
				fcGameText.SetText("UI_NormalItemAmount");
				fcGameText.Replace("{value}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, scCompanyProduct.p_CraftTotal_count));
				_txtAmount.text = fcGameText.p_temp_text;
				_txtAmount.gameObject.SetActive(true);
				// Sends ProductComplete to the making tab each time a finished slot is drawn.
				fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Npc_Making, (int)fcUI_Company_MakingPanel.fcE_Sub_Type.ProductComplete);
			}
			else
			{
				// True only on the refresh that switches the working menu on, because it is read
				// before the menu is activated below.
				bool isStartWorkingMenu = _goWorkingMenu != null && _workingAnimator != null && !_goWorkingMenu.activeInHierarchy;
				_txtAmount.gameObject.SetActive(false);
                fcUIUtil.SetActive(_goWorkingMenu, true);
				fcUIUtil.SetActive(_goCoverWorking, true);
				fcUIUtil.SetActive(_goRewardMenu, false);
				fcUIUtil.SetActive(_goRewardEffect, false);
				if (isStartWorkingMenu && _workingAnimator != null && gameObject.activeInHierarchy)
				{
					// Advances the animator by a random 0–3 s so each slot starts its working
					// animation at a different phase.
					_workingAnimator.Update(UnityEngine.Random.Range(0f, 3f));
				}
                if (_txtRemainTime != null )
                {
                    _txtRemainTime.text = fcGameText.Instance.GetTimeShortString(ts);
                }
				if (_txtPriceValue)
				{
					_carat = GetImmediatelyCompleteCarat(ts);
					_txtPriceValue.text = _carat.ToString();
                }

				// Keeps one pending UpdateTime call at most; the chain stops once the slot leaves
				// the working state, because only this branch schedules it.
				if (!IsInvoking("UpdateTime") && gameObject.activeInHierarchy)
				{
					this.Invoke("UpdateTime", 0.5f);
                }

                if (_imgBackground)
                {
                    if (_imgBackground.sprite.name != AssetName.Ui_Main.COMPANY_SLOT_BG)
                    {
                        _imgBackground.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Main.COMPANY_SLOT_BG);
                    }
                }
                // Units already crafted, rounded up: with 60 s per unit, 5 in total and 130 s
                // left, (300 − 130) / 60 = 2.83 becomes 3, shown as 3 of 5.
                int currentAmount = Mathf.CeilToInt((float)(_companyProductData.costTime * scCompanyProduct.p_CraftTotal_count - ts.TotalSeconds) / _companyProductData.costTime);
                fcGameText.SetText("UI_CraftMakingAmount");
                fcGameText.Replace("{currentValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, currentAmount));
                fcGameText.Replace("{needValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, scCompanyProduct.p_CraftTotal_count));
                _amount_text.text = fcGameText.p_temp_text;
            }
		}
		else
		{
			// With nothing in production, the lock check comes before the material check, so a
			// locked slot shows the lock state even when materials are enough.
			_txtAmount.gameObject.SetActive(false);
			if (IsLock())
			{
				fcUIUtil.SetActive(_goLockMenu, true);
				fcUIUtil.SetActive(_goCoverWorking, true);
				fcUIUtil.SetActive(_goMakeMenu, false);
				fcUIUtil.SetActive(_goRewardMenu, false);
				fcUIUtil.SetActive(_goRewardEffect, false);
				fcUIUtil.SetActive(_goDisableMenu, false);
				fcUIUtil.SetActive(_goWorkingMenu, false);
			}
			else if (IsHaveMaterial())
			{
				fcUIUtil.SetActive(_goMakeMenu, true);
				fcUIUtil.SetActive(_goDisableMenu, false);
				fcUIUtil.SetActive(_goCoverWorking, false);
				fcUIUtil.SetActive(_goLockMenu, false);
				fcUIUtil.SetActive(_goRewardMenu, false);
				fcUIUtil.SetActive(_goRewardEffect, false);
				fcUIUtil.SetActive(_goWorkingMenu, false);
			}
			else
			{
				fcUIUtil.SetActive(_goDisableMenu, true);
				fcUIUtil.SetActive(_goCoverWorking, true);
				fcUIUtil.SetActive(_goLockMenu, false);
				fcUIUtil.SetActive(_goMakeMenu, false);
				fcUIUtil.SetActive(_goRewardMenu, false);
				fcUIUtil.SetActive(_goRewardEffect, false);
				fcUIUtil.SetActive(_goWorkingMenu, false);
			}
		}
	}

	public void UpdateSlot()
	{
		// Rebinds the stored data, which reloads the icon, name and background and chooses the
		// state again.
		SetData(_companyData, _companyProductData, _slotIndex);
	}

	public void ConfirmCarat(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
            fcNetManager.Instance.m_packetHanlder_Company.ImmediatelyCompleteCompanyProductReq(_companyProductData._key, _carat);
		}
	}

	public bool IsHaveMaterial()
	{
		// Gold is checked once against the cost of one unit, before any source slot is looked at.
		if (fcPlayerInfo.Instance.CurrentGold < _companyProductData.costGold)
		{
			return false;
		}
		for (int index = 0; index < 4; index++)
		{
			switch (_companyProductData.sourceType[index])
			{
			// For heroes only ownership is checked, not the required count.
			case fcE_REWARD_TYPE.Hero_Key:
				{
					// A zero key marks an unused source slot and is skipped; this break leaves the
					// switch, not the loop.
					if (_companyProductData.sourceItemKey[index] == 0)
					{
						break;
					}
					var targetHero = fcPlayerInfo.Instance.GetHeroInfoByKey(_companyProductData.sourceItemKey[index]);
					if (targetHero == null)
						return false;
				}
				break;
			case fcE_REWARD_TYPE.Item_Key:
				{
					if (_companyProductData.sourceItemKey[index] == 0)
					{
						break;
					}
					var scItemInfo = fcPlayerInfo.Instance.GetItemInfoByItemKey(_companyProductData.sourceItemKey[index]);
					if (scItemInfo == null)
					{
						return false;
					}
					if (scItemInfo._value < _companyProductData.sourceItemNum[index])
					{
						return false;
					}
					break;
				}
			// Other source types are not checked here.
			default:
				break;
			}
		}
		return true;
	}

	public bool IsLock()
	{
		// Example: a slot that opens at level 10 stays locked while the player is at level 9 or
		// lower.
		return _companyData.slotOpenRepuLv[_slotIndex] > fcPlayerInfo.Instance.playerBasicInfo.level;
    }
}
