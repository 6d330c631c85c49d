using UnityEngine;

/// <summary>
/// Reply to an experience potion used on a hero: the item count and the hero's level and
/// experience are stored, then the hero ability panel is told the result.
/// </summary>
public class alnoDex_Packet_UseExpPotionItemAck : fcGameMessage
{
	fcPacket_UseExpPotionItemAck _ack = new fcPacket_UseExpPotionItemAck();

	public alnoDex_Packet_UseExpPotionItemAck() { }

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		// The key is read before the count update, which may remove a used-up item.
		ItemInfo item_info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(_ack.item_no);
		int item_key = (item_info != null) ? (int)item_info._key : 0;

		if (_ack.result == 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.RemoveItem(_ack.item_no, _ack.item_value);

			HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_ack.hero_level_exp_info.hero_no);
			if (hero_info != null)
			{
				bool level_up = hero_info.level != _ack.hero_level_exp_info.level;
				hero_info.level = _ack.hero_level_exp_info.level;
				hero_info.exp = _ack.hero_level_exp_info.exp;
				if (level_up)
				{
					hero_info.CalcStat();
					fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo));
				}
				fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_HeroLevel);
			}
		}

		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_UseExpPotion(_ack.result, _ack.item_no, item_key));
		return false;
	}
}
