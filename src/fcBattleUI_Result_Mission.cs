/**************************************************************
 * 클래스명 : fcBattleUI_Result_Mission
 * 설   명 : 결과창
 
 *************************************************************/
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// A mission result panel that fades in its parts and plays reward animations in a fixed queue,
/// then shows the region reward progress for the stage's region. _OnAwake looks up optional child
/// objects and adds canvas groups to them. _InitializeResult hides those parts, and
/// _SetResultPlayFunc queues the coroutines that reveal them. _PlayMissionRewardGaugeBar moves the
/// shared _regionRewardPointRate from 0 to 1. While it does, _UpdateRegionRewardGauge reads that
/// rate every frame and moves the gauge from the battle result's region point toward the player's
/// stored region point. Clicks on the region reward button do nothing until that rate reaches 1,
/// and _BindFunction can restart the gauge coroutine when it gets an UpdateRegionReward message.
/// </summary>
public class fcBattleUI_Result_Mission : fcBattleUI_Result_Base
{
	public override fcE_UI_Type p_ui_type		{ get { return fcE_UI_Type.Panel_Battle_Result_Mission; } }

	public enum fcE_Sub_Type
	{
		UpdateRegionReward = 0,
	}

    [SerializeField] private Text   _txtRewardDescription;
    /// <summary>
    /// Added in _OnAwake so the reward description can be faded by alpha in _PlayResult.
    /// </summary>
    CanvasGroup _canvasGroupRewardDescription;
    [SerializeField] private Text _txtNoItemDescription;

    [SerializeField] private Slider	_sliderRegionRewardGauge;
    CanvasGroup _canvasGroupRegionRewardGauge;
    [SerializeField]  Text _txtRegionRewardStatus;
    [SerializeField]  Text _txtRegionRewardDescription;
    [SerializeField]  fcUIButton _btnRegionReward;
    Image _imgRegionReward;
    CanvasGroup _canvasGroupRegionRewardButton;
    fcUI_ActionScale _scRegionRewardButtonScale;
    [SerializeField] CanvasGroup _canvasGroupBottomLine;

    
    /// <summary>
    /// Created on the first call to _SetRecieveRewardState(true) and kept afterwards, so it is only
    /// toggled on later calls, not rebuilt.
    /// </summary>
    fcEffectObject _effectReward;
    /// <summary>
    /// Shared 0..1 factor that _PlayMissionRewardGaugeBar raises and _UpdateRegionRewardGauge reads
    /// each frame to blend between the two region point values; the button handler also waits for
    /// it to reach 1.
    /// </summary>
    float _regionRewardPointRate = 0.0f;

    [SerializeField]
    Text _play_time;

    /// <summary>
    /// The NoticeIcon child under MissionGaugeBar; it shows how many reward levels the animated
    /// point has passed beyond those already counted as complete.
    /// </summary>
    GameObject _region_reward_notice;
    Text _region_reward_notice_text;


    /// <summary>
    /// Each lookup is guarded, so a missing serialized or child object only skips its own setup and
    /// the later code checks the same references for null.
    /// </summary>
    protected override void _OnAwake()
    {
        if (_txtRewardDescription)
        {
            _txtRewardDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Result_Reward");
            _canvasGroupRewardDescription = fcUIUtil.CreateComponent<CanvasGroup>(_txtRewardDescription.gameObject);
        }

        if (_txtNoItemDescription)
        {
            _txtNoItemDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_BATTLE_RESULT_NoItemText");
        }

        if (_btnRegionReward)
        {
            // The listener is registered once here, but clicks are blocked by the button's canvas
            // group until the gauge sequence ends.
            _btnRegionReward.onClick.AddListener(_OnHandle_RegionRewardReq);  
            _imgRegionReward = _btnRegionReward.GetComponent<Image>();
            _canvasGroupRegionRewardButton = fcUIUtil.CreateComponent<CanvasGroup>(_btnRegionReward.gameObject);
            _scRegionRewardButtonScale = _btnRegionReward.GetComponent<fcUI_ActionScale>();
            if (_scRegionRewardButtonScale)
            {
                // The pulse scale starts disabled; _UpdateRegionRewardGauge turns it on only while
                // there are reward levels to notify.
                _scRegionRewardButtonScale.enabled = false;
            }
        }

        GameObject objGaugeBar = fcUIUtil.FindChild(this.gameObject, "MissionGaugeBar");
        if(objGaugeBar)
        {
           _canvasGroupRegionRewardGauge = fcUIUtil.CreateComponent<CanvasGroup>(objGaugeBar.gameObject);

            _region_reward_notice = fcUIUtil.FindChild(objGaugeBar, "NoticeIcon");
            if (_region_reward_notice != null)
            {
                fcUIUtil.FindComponent<Text>(_region_reward_notice, "NoticeText", ref _region_reward_notice_text, false);

                _region_reward_notice.SetActive(false);

            }
        }

        if(_txtRegionRewardDescription)
        {
            _txtRegionRewardDescription.text = string.Empty;
        }
    }
    
    /// <summary>
    /// Hides each animated part at alpha 0 so the queued coroutines can fade it in, and turns off
    /// button raycasts so the region button can't be pressed early.
    /// </summary>
    protected override void _InitializeResult()
    {
        fcUIUtil.SetActive(_txtNoItemDescription, false);

        if (_canvasGroupRewardDescription)
        {
            _canvasGroupRewardDescription.alpha = 0.0f;
        }

        if (_sliderRegionRewardGauge)
        {
            _sliderRegionRewardGauge.value = 0.0f;
        }

        if (_canvasGroupRegionRewardGauge)
        {
            _canvasGroupRegionRewardGauge.alpha = 0.0f;
        }

        if(_canvasGroupRegionRewardButton)
        {
            _canvasGroupRegionRewardButton.alpha = 0.0f;
            _canvasGroupRegionRewardButton.blocksRaycasts = false;
        }

        if (_canvasGroupBottomLine)
        {
            _canvasGroupBottomLine.alpha = 0.0f;
        }

        // Resetting the rate makes the gauge start again from the battle result's point on each
        // showing.
        _regionRewardPointRate = 0.0f;

        if(_play_time != null)
        {
            float stageCompareTime = fcSingleton<fcBattleManager>.Instance.GetCompareStageTime(fcSingleton<fcBattleManager>.Instance.selectStageData._sectorIndex);
            // Elapsed time is the stage's compare time minus the time left, e.g. 180 compare and
            // 45 remaining shows 135 seconds.
            float battleTime = stageCompareTime - fcSingleton<fcBattleManager>.Instance.RemainBattleTime;

            _play_time.text = fcUIUtil.GetTimeSpanText(System.TimeSpan.FromSeconds(battleTime));
        }

       
        //퀘스트
        fcBattleUI_Result.instance.UpdateCompleteRegionQuestCount();


        //보상 수령 버튼 
        _SetRecieveRewardState(false);
    }

	/// <summary>
	/// The order of the queue is the order on screen: fade in the description, play each reward
	/// kind, then the region gauge, then the story book check and the closing animation.
	/// </summary>
	protected override void _SetResultPlayFunc(fcContentRewardInfo content_reward_info, BattleResult battle_result)
	{
   
        _AddResultPlayFunc(_PlayResult());
        _AddResultPlayFunc(_PlayEventReward(content_reward_info));
  
        _AddResultPlayFunc(_PlayRewardGold(content_reward_info));
        _AddResultPlayFunc(_PlayRewardTalentPoint(content_reward_info));

        _AddResultPlayFuncByHeroExp();

        _AddResultPlayFunc(_PlayRewardHero(content_reward_info));

        _AddResultPlayFunc(_PlayRewardItem(content_reward_info));
        _AddResultPlayFunc(_PlayRewardJewel(content_reward_info));
        _AddResultPlayFunc(_PlayRewardEquip(content_reward_info));
        _AddResultPlayFunc(_PlayRewardStamina(content_reward_info));
        
       
        _AddResultPlayFunc(_PlayRewardEnd());

        _AddResultPlayFunc(_PlayMissionRewardGaugeBar());
       
        _AddResultPlayFunc(_PlayResultEnd());
        _AddResultPlayFunc(_EndAnimation());

	}

    /// <summary>
    /// Returns true only when a non-null buff belongs to both the continent group and the region of
    /// the selected stage.
    /// </summary>
    bool CheckPlayerBuffCondition(fcDataInfoPlayerBuff playerBuffData)
    {
        if (playerBuffData == null)
            return false;
      

        if (playerBuffData._continent_group_key != fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey ||
            playerBuffData._region_key != fcSingleton<fcBattleManager>.Instance.selectStageData._regionGroupKey)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// With skip enabled the loop never yields, so alpha reaches 1 within one frame; otherwise the
    /// 3.0 per second rate gives a fade of about a third of a second, then a 0.2 second pause.
    /// </summary>
    IEnumerator _PlayResult()
    {
        if (_isEnableSkip == false)
        {
            yield return null;
        }

        if (_canvasGroupRewardDescription)
        {
            while (_canvasGroupRewardDescription.alpha < 1.0f)
            {
                _canvasGroupRewardDescription.alpha = Mathf.Clamp(_canvasGroupRewardDescription.alpha + Time.deltaTime * 3.0f, 0.0f, 1.0f);

                if (_isEnableSkip == false)
                {
                    yield return null;
                }
            }

            if (_isEnableSkip == false)
            {
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    /// <summary>
    /// Waits one frame before asking the UI manager to open the new story book collection.
    /// </summary>
    IEnumerator _PlayResultEnd()
    {
        yield return null;

        fcSingleton<fcUIManager>.Instance.OpenCollectNewStoryBook();
    }
    
    /// <summary>
    /// The gauge part runs only for Normal stages, but the bottom line fade and the button
    /// unblocking at the end run for every stage type.
    /// </summary>
    IEnumerator _PlayMissionRewardGaugeBar()
    {
        if (_isEnableSkip == false)
        {
            yield return null;
        }


        if (fcSingleton<fcBattleManager>.Instance.selectStageData._stageType == StageType.Normal)
        {

			if (_txtRegionRewardDescription)
			{
				fcDataInfoStageRegion infoStageRegion = fcSingleton<fcDataManager>.Instance.GetStageRegionData(fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey, fcSingleton<fcBattleManager>.Instance.selectStageData._regionGroupKey);
				if (infoStageRegion != null)
				{
					fcGameText.SetText("UI_BATTLE_RESULT_REGIONREWARD_DESC");
					fcGameText.Replace("{Region}", infoStageRegion._name);
					_txtRegionRewardDescription.text = fcGameText.p_temp_text;
				}
				else
				{
					_txtRegionRewardDescription.text = string.Empty;
				}

			}

			// Started as a separate coroutine so it keeps redrawing the gauge each frame while
			// this one raises _regionRewardPointRate below.
			StartCoroutine("_UpdateRegionRewardGauge");

			

			yield return null;

			float alpha = 0.0f;
			// Unlike the other fades, this one yields every frame even when skip is enabled.
			while (alpha < 1.0f)
			{
				alpha = Mathf.Clamp(alpha + Time.deltaTime * 3.0f, 0.0f, 1.0f);

				if (_canvasGroupRegionRewardGauge)
				{
					_canvasGroupRegionRewardGauge.alpha = alpha;
				}

				if (_canvasGroupRegionRewardButton)
				{
					_canvasGroupRegionRewardButton.alpha = alpha;
				}

				yield return null;
			}

			RegionRewardInfo infoRegionReward = fcSingleton<fcPlayerInfo>.Instance.GetRegionReward(fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey, fcSingleton<fcBattleManager>.Instance.selectStageData._regionGroupKey);
			if (infoRegionReward != null)
			{
				int next_level				= infoRegionReward._complete_cnt + 1;
				float goal_point			= fcSingleton<fcDataManager>.Instance._other_data.GetRegionRewardGoalPoint(next_level);
				// The rate only ramps, at 2.0 per second or about half a second, when the next
				// level has a positive goal; otherwise it stays at 0 and _OnHandle_RegionRewardReq
				// keeps ignoring clicks.
				if( goal_point > 0f)
				{
					while (_regionRewardPointRate < 1.0f)
					{
						_regionRewardPointRate = Mathf.Clamp(_regionRewardPointRate + Time.deltaTime * 2.0f, 0.0f, 1.0f);
						yield return null;
					}
				}

			}
		}

		if (_canvasGroupBottomLine)
        {
            while (_canvasGroupBottomLine.alpha < 1.0f)
            {
                _canvasGroupBottomLine.alpha = Mathf.Clamp(_canvasGroupBottomLine.alpha + Time.deltaTime * 3.0f, 0.0f, 1.0f);

                if (_isEnableSkip == false)
                {
                    yield return null;
                }
            }
        }

        // Enabling raycasts only here keeps the region button unclickable until the whole gauge
        // sequence has played.
        if (_canvasGroupRegionRewardButton)
        {
            _canvasGroupRegionRewardButton.blocksRaycasts = true;
        }
    }
	/// <summary>
	/// Loops once per frame for Normal and Adventure stages, redrawing the gauge, status text,
	/// notice count, icon and effect, and stops only when the region has no reward info or no goal
	/// point is left.
	/// </summary>
	IEnumerator _UpdateRegionRewardGauge()
	{
		if (fcSingleton<fcBattleManager>.Instance.selectStageData._stageType != StageType.Normal && fcSingleton<fcBattleManager>.Instance.selectStageData._stageType != StageType.Adventure)
			yield break;
		
		// Remembers the icon level last applied so a sprite is only loaded when the target level
		// changes.
		int				icon_index															= 0;
		while (true)
		{
			RegionRewardInfo infoRegionReward	= fcSingleton<fcPlayerInfo>.Instance.GetRegionReward(fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey, fcSingleton<fcBattleManager>.Instance.selectStageData._regionGroupKey);
			if( infoRegionReward != null)
			{
				bool				isAchieved		= false;
				bool				isNotified		= false;

				float				remain_point	= fcUIUtil.GetRegionRewardGoalPoint(fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey, infoRegionReward._complete_cnt);
				// A goal of zero or less for the current completion count is treated as all
				// rewards done, which the else branch shows as completed.
				if (remain_point > 0)
				{					
					float			remain_interval					= (float)infoRegionReward._point - (float)fcSingleton<fcBattleManager>.Instance.battleResultInfo._regionRewardPoint;
					// Blends the two point values by the rate, e.g. result point 100, stored point
					// 160 and rate 0.5 give 100 + 60 * 0.5 = 130.
					float			remain_interval_progress		= (float)fcSingleton<fcBattleManager>.Instance.battleResultInfo._regionRewardPoint + remain_interval * _regionRewardPointRate;

	                
					int				infoRegComplete_cnt					= fcSingleton<fcDataManager>.Instance._other_data.GetRegionRewardCompleteCountFromPoint((int) remain_interval_progress);
					float			infoRegGoalPoint					= fcUIUtil.GetRegionRewardGoalPoint(fcSingleton<fcBattleManager>.Instance.p_select_continent, infoRegComplete_cnt);
					float			infoRegGoalPoint_previous			= fcUIUtil.GetRegionRewardGoalPoint(fcSingleton<fcBattleManager>.Instance.p_select_continent, infoRegComplete_cnt - 1);

					float			goalInterval			            = infoRegGoalPoint - infoRegGoalPoint_previous;
					float			currPointInterval		            = remain_interval_progress - infoRegGoalPoint_previous;

					// Progress within the current level, e.g. previous goal 100, goal 200 and
					// point 130 give 30 / 100 = 0.3, shown as 30.00; Mathf.Min caps it at 1 but
					// there is no lower bound.
					float			point_progress					    = Mathf.Min(currPointInterval / goalInterval, 1.0f);
	            
					fcGameText.SetText("UI_RegionReward_Clear_Percent");
					fcGameText.Replace("{Value}",(point_progress * 100.0f).ToString("f2"));

					if (_txtRegionRewardStatus)
					{
						_txtRegionRewardStatus.text = fcGameText.p_temp_text;
					}

					if (_sliderRegionRewardGauge)
					{
						_sliderRegionRewardGauge.value = point_progress;
					}

					fcUIUtil.SetActive(_btnRegionReward, true);

					// Levels reached by the animated point beyond the stored completion count,
					// e.g. 3 reached and 1 stored shows a notice of 2.
					int complete_interval											=  infoRegComplete_cnt - infoRegionReward._complete_cnt;

					fcUIUtil.SetActive(_region_reward_notice, complete_interval > 0);
					if (complete_interval > 0)
					{
						_region_reward_notice_text.text = complete_interval.ToString();
					}

					if (complete_interval > 0)
					{
						isNotified = true;
					}

					int				maxCount				= fcUIUtil.GetRegionRewardMaxCount(fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey);
					if( _imgRegionReward != null)
					{
						// Tries the icon for the next level, capped at maxCount, and steps down
						// until a sprite loads, e.g. count 2 with max 5 tries icon 3, then 2, and
						// so on; if none loads, icon_index is left unchanged.
						int				icon_index_limit	= infoRegComplete_cnt + 1;
						if( icon_index_limit > maxCount)
						{
							icon_index_limit				= maxCount;
						}
	                    
						while(icon_index != icon_index_limit)
						{
							string  spriteName										= AssetName.Ui_Main.REGION_REWARD_ICON + icon_index_limit.ToString();
							Sprite	sprite											= fcResourceManager.Load<Sprite>(spriteName, fcE_Preload_Type.None);
							if(sprite != null)
							{
								_imgRegionReward.sprite								= sprite;
								icon_index											= icon_index_limit;
								break;
							}
	                    

							--icon_index_limit;
						}
					}
	                
					// Once the animated count reaches the maximum, the status shows completed
					// instead of a percentage.
					if (infoRegComplete_cnt == maxCount && _txtRegionRewardStatus)
					{
						_txtRegionRewardStatus.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionReward_Completed");
					}
				}
				else
				{
					if (_txtRegionRewardStatus)
					{
						_txtRegionRewardStatus.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionReward_Completed");
					}
	                
					if (_sliderRegionRewardGauge)
					{
						_sliderRegionRewardGauge.value = 0.0f;
					}

					fcUIUtil.SetActive(_btnRegionReward, false);

					fcUIUtil.SetActive(_region_reward_notice, false);

					isAchieved = true;
				}

				// The pulse runs only while there is a notice; when it stops, the scale is reset
				// to one so the button isn't left at a mid-animation size.
				if (_scRegionRewardButtonScale)
				{
					if (isNotified == true && _scRegionRewardButtonScale.enabled == false)
					{
						_scRegionRewardButtonScale.enabled = true;
					}
					else if (isNotified == false && _scRegionRewardButtonScale.enabled == true)
					{
						_scRegionRewardButtonScale.enabled = false;
						_scRegionRewardButtonScale.transform.localScale = Vector3.one;
					}
				}

				_SetRecieveRewardState(isNotified);

				// Ending here stops the per-frame loop once every region reward is done; otherwise
				// it repeats on the next frame.
				if(isAchieved)
				{
					break;
				}
			}
			else
			{
				// Without region reward info for this stage, the gauge parts are hidden, the
				// effect is turned off and the coroutine ends.
				if (_sliderRegionRewardGauge)
				{
					_sliderRegionRewardGauge.value = 0.0f;
				}

				fcUIUtil.SetActive(_txtRegionRewardStatus, false);
				fcUIUtil.SetActive(_btnRegionReward, false);
				fcUIUtil.SetActive(_region_reward_notice, false);

				_SetRecieveRewardState(false);

				if (_txtRegionRewardDescription != null)
					_txtRegionRewardDescription.text = string.Empty;

				break;
			}
			yield return null;
		}
	}


    /// <summary>
    /// Builds the reward effect on the button only when it is first needed, which requires
    /// _btnRegionReward to be assigned at that point.
    /// </summary>
    void _SetRecieveRewardState(bool active)
    {
        if (_effectReward == null && active)
        {
            _effectReward = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.MissionReward, _btnRegionReward.gameObject, 1);
            _effectReward.isNonLifeCycleEffect = true;
            _effectReward.transform.localScale = Vector3.one;
        }

        fcUIUtil.SetActive(_effectReward, active);
    }

    /// <summary>
    /// Acts only on Normal stages and only after the gauge animation has finished raising
    /// _regionRewardPointRate to 1.
    /// </summary>
    private void _OnHandle_RegionRewardReq()
    {
        if (fcSingleton<fcBattleManager>.Instance.currentStageType != StageType.Normal)
            return;

		if (_regionRewardPointRate < 1.0f)
		{
			return;
		}

		RegionRewardInfo region_reward	                        = fcSingleton<fcPlayerInfo>.Instance.GetRegionReward(fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey, fcSingleton<fcBattleManager>.Instance.selectStageData._regionGroupKey);
        if (region_reward == null)
        {
            return;
        } 
		int					next_level						    		= region_reward._complete_cnt+1;
		float				goal_point							    	= fcSingleton<fcDataManager>.Instance._other_data.GetRegionRewardGoalPoint(next_level);
		float				current_point						    	= region_reward._point;
		// The stored point is divided by the next level's goal, e.g. 250 / 200 = 1.25, which sends
		// a claim request; below 1.0 the popup for the next level's reward opens instead.
		float				progress_point					    			= current_point / goal_point;
		if(progress_point >= 1.0f)
		{
            fcSingleton<fcNetManager>.Instance.m_packetHandler_RegionReward.GetRegionRewardReq(fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey, fcSingleton<fcBattleManager>.Instance.selectStageData._regionGroupKey);
		}
		else
		{
            _ShowRegionReward(region_reward._region, next_level);
		}
    }

    /// <summary>
    /// Uses the continent's stage record to choose a difficulty: its own difficulty if cleared,
    /// otherwise one lower, e.g. an uncleared 2 searches for 1.
    /// </summary>
    private void _ShowRegionReward(int region_key,  int reward_level)
    {
        StageRecordInfo stageRecord                     = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(fcSingleton<fcBattleManager>.Instance.p_select_continent);
        if (stageRecord == null)
        {
            return;
        }
        int difficulty                                  = (stageRecord._is_clear) ? stageRecord._difficulty : stageRecord._difficulty - 1;


        Dictionary<int, fcDataInfoBase> dicInfoRegionReward = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.RegionReward);

       
        fcDataInfoRegionReward searchData               = null;

        // Scans all region reward data for the first entry whose continent, region key and
        // difficulty all match; with no match, no popup opens.
        foreach (fcDataInfoBase infoBase_ in dicInfoRegionReward.Values)
        {
            fcDataInfoRegionReward infoRegionReward     = infoBase_ as fcDataInfoRegionReward;
            if (infoRegionReward == null)
                continue;

            if (infoRegionReward._continent != stageRecord._continent)
                continue;
          
            if (infoRegionReward._region_key == region_key && 
                infoRegionReward._difficulty == difficulty )
            {
                searchData = infoRegionReward;
                break;
            }
        }

        if (searchData == null)
        {
            return;
        }

        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Mission_Minimap_RegionRewardInfo, searchData);
    }

	/// <summary>
	/// Always true, so this panel uses tooltips.
	/// </summary>
	public override bool IsUseToolTip()
	{
		return true;
	}

	public override bool IsActiveNextBattle()
	{
		return base.IsActiveNextBattle();
	}

	public override bool IsActiveTryAgain()
	{
		return base.IsActiveTryAgain();
	}

	public override bool IsActiveReturnWorldMap()
	{		
		return base.IsActiveReturnWorldMap();
	}
	
	/// <summary>
	/// The sub type is cast from the message; an UpdateRegionReward message starts
	/// _UpdateRegionRewardGauge again so the gauge redraws from the current player data.
	/// </summary>
	protected override void		_BindFunction( fcUIMessage_Basic ui_info )
	{
		fcE_Sub_Type sub_type = (fcE_Sub_Type) ui_info._sub_type;
		switch (sub_type)
		{
			case fcE_Sub_Type.UpdateRegionReward:
			{
				StartCoroutine("_UpdateRegionRewardGauge");
				break;
			}
		}
	}
}
