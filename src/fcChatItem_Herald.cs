/*
 * Wraps a herald broadcast as display text, built once in the constructor. The text is either
 * localized from a HeraldMessageInfo or taken as a ready string, in which case there is no info.
 * The localized form loads a template keyed by the reward reason, fills user name, reward link and
 * reward type through fcGameText's static SetText and Replace calls, and reads the result from
 * p_temp_text.
 */
using UnityEngine;

public class fcChatItem_Herald
{
	private HeraldMessageInfo _info;
	private string _convertHeraldMessage = string.Empty;
	
	
	
	public fcChatItem_Herald(HeraldMessageInfo info)
	{
		_info = info;
		
		_convertHeraldMessage = _GetHeraldMessage();
	}
	
	public fcChatItem_Herald(string message)
	{
		_info = null;
		
		_convertHeraldMessage = message;
	}
	
	
	public HeraldMessageInfo p_Info { get { return _info; } }
	public string p_HeraldMessageString { get { return _convertHeraldMessage; } }


	private string _GetHeraldMessage()
	{
		if(_info == null)
			return string.Empty;
		
		string linkName = string.Empty;
		
		// Looks up the reward's static data by type and colors its name by rarity. Any other type,
		// or a missing record, leaves linkName empty, so {reward} becomes blank.
		switch((HERALD_MESSAGE_TYPE)_info._type)
		{
			
			case HERALD_MESSAGE_TYPE.Hero :					//	Hero
				fcDataInfoHero herodata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>((int)_info._key, fcE_DATAINFO_TYPE.Hero);
				if(herodata != null)
				{
					linkName = fcUIUtil.SetHeroRarityColorText(herodata._heroRarity, herodata._name);
				}
				
				break;
			case HERALD_MESSAGE_TYPE.Equipment :			//	Equipment
				fcDataInfoEquipment equipdata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>((int)_info._key, fcE_DATAINFO_TYPE.Equipment);
				if(equipdata != null)
				{
					linkName = fcUIUtil.SetItemRarityColorText(equipdata._itemRarity, equipdata._name);
				}
				
				break;
			case HERALD_MESSAGE_TYPE.Item :					//	Item
				fcDataInfoItem itemdata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)_info._key, fcE_DATAINFO_TYPE.Item);
				if(itemdata != null)
				{
					linkName = fcUIUtil.SetItemRarityColorText(itemdata._itemRarity, itemdata._name);
				}
				break;
		}
		
		
		// The key ends with the reason's enum name, for example
		// HeraldMessage_Reason_PET_COMPOSE_DROP.
		fcGameText.SetText("HeraldMessage_Reason_" + ((REWARD_REASON)_info._reason).ToString());
		
		fcGameText.Replace("{username}", fcNetManager.ConvertString(_info._name));
		fcGameText.Replace("{reward}", linkName);
		fcGameText.Replace("{reward_type}", 
							fcSingleton<fcGameText>.Instance.GetText("HeraldMessage_RewardType_" + ((HERALD_MESSAGE_TYPE)_info._type).ToString()));
							
		// Only the two ranking rewards fill {grade}, and only pet compose drops fill {value}; both
		// take their number from _info._value.
		if(_info._reason == (uint)REWARD_REASON.FORTRESS_RANKING_REWARD 
			|| _info._reason == (uint)REWARD_REASON.MINE_CAMP_RANKING_REWARD )
		{
			fcGameText.Replace("{grade}", _info._value.ToString());
		}

		if(_info._reason == (uint)REWARD_REASON.PET_COMPOSE_DROP)
		{
			fcGameText.Replace("{value}", _info._value.ToString());
		}


		return fcGameText.p_temp_text;
	}
	
	
}
