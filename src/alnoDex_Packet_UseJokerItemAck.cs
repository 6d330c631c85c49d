using UnityEngine;

/// <summary>
/// Reply to joker cards used on a hero: the joker count and the hero's card count are stored and
/// the advancement popup refreshes.
/// </summary>
public class alnoDex_Packet_UseJokerItemAck : fcGameMessage
{
	fcPacket_UseJokerItemAck _ack = new fcPacket_UseJokerItemAck();

	public alnoDex_Packet_UseJokerItemAck() { }

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		if (_ack.result != 0)
			return false;

		fcSingleton<fcPlayerInfo>.Instance.RemoveItem(_ack.item_no, _ack.item_value);

		HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_ack.hero_no);
		if (hero_info != null)
			hero_info.card_cnt = _ack.card_cnt;

		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview_Advancement, (int)fcUI_HeroInfo_AdvancementPopup.fcE_Sub_Type.RefreshUseJoker);
		return false;
	}
}
