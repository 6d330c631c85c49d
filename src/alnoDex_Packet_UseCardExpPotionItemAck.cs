using UnityEngine;

/// <summary>
/// Card counterpart of the experience potion reply: stores the item count and the hero's card
/// level and experience, then tells the hero ability panel the result.
/// </summary>
public class alnoDex_Packet_UseCardExpPotionItemAck : fcGameMessage
{
	fcPacket_UseCardExpPotionItemAck _ack = new fcPacket_UseCardExpPotionItemAck();

	public alnoDex_Packet_UseCardExpPotionItemAck() { }

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		ItemInfo item_info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(_ack.item_no);
		int item_key = (item_info != null) ? (int)item_info._key : 0;

		if (_ack.result == 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.RemoveItem(_ack.item_no, _ack.item_value);

			HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_ack.card_level_exp_info.hero_no);
			if (hero_info != null)
			{
				bool level_up = hero_info.card_level != _ack.card_level_exp_info.level;
				hero_info.card_level = _ack.card_level_exp_info.level;
				hero_info.card_exp = _ack.card_level_exp_info.exp;
				if (level_up)
				{
					hero_info.CalcStat();
					fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo));
				}
			}
		}

		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_UseExpPotion(_ack.result, _ack.item_no, item_key));
		return false;
	}
}
