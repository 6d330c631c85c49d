//필요한 namespace를 추가하는 부분입니다.
using UnityEngine;
using System.Collections.Generic;
using System;

//필요한 다른 파일을 지정할 수 있습니다.
//유니티에서 선언해준 타입을 쓸 수 있습니다.
public class fcPacketHandler_Item : fcPacketHandler
{
	#region override 함수

	/// <summary>
	/// 외부에서 해당 타입의 패킷을 핸들러에 존재하는지 찾는 함수
	/// </summary>
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		// Each listed item packet type yields a new acknowledgement object, and any other type
		// returns null.
		fcGameMessage pMessage = null;
		switch(eType)
		{
		case fcPacketType.Packet_AddItemAck:
			pMessage = new alnoDex_Packet_AddItemAck();
			break;
		case fcPacketType.Packet_SetItemAck:
			pMessage = new alnoDex_Packet_SetItemAck();
			break;
		case fcPacketType.Packet_GetItemListAck:
			pMessage = new alnoDex_Packet_GetItemListAck();
			break;
		case fcPacketType.Packet_UseExpPotionItemAck:
			pMessage = new alnoDex_Packet_UseExpPotionItemAck();
			break;
		case fcPacketType.Packet_UseCardExpPotionItemAck:
			pMessage = new alnoDex_Packet_UseCardExpPotionItemAck();
			break;

		case fcPacketType.Packet_OpenRandomBoxItemAck:
			pMessage = new alnoDex_Packet_OpenRandomBoxItemAck();
			break;
		case fcPacketType.Packet_UseJokerItemAck:
			pMessage = new alnoDex_Packet_UseJokerItemAck();
			break;

		case fcPacketType.Packet_UseChangeNickNameItemAck:
			pMessage = new alnoDex_Packet_UseChangeNickNameItemAck();
			break;
		case fcPacketType.Packet_UseChangeGuildNameItemAck:
			pMessage = new alnoDex_Packet_UseChangeGuildNameItemAck();
			break;

		case fcPacketType.Packet_UseTimeLeapItemAck:
			pMessage = new alnoDex_Packet_UseTimeLeapItemAck();
			break;
		}
   	
		return pMessage;
	}
	#endregion override 함수

	#region 외부 호출 함수 선언
	public bool UseExpPotionItemReq(ulong item_no, ulong hero_no)
	{
		// A true result only means the request was sent; false is returned without sending when
		// the item number is not in the player's local item list.
		ItemInfo info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(item_no);
		if (info == null) return false;
		fcPacket_UseExpPotionItemReq req = new fcPacket_UseExpPotionItemReq();
		req.item_no = item_no;
		req.hero_no = hero_no;
		fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
		return true;
	}

	public bool UseCardExpPotionItemReq(ulong item_no, ulong hero_no)
	{
		// Same rule as UseExpPotionItemReq: an unknown item number returns false and nothing is
		// sent.
		ItemInfo info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(item_no);
		if (info == null) return false;
		fcPacket_UseCardExpPotionItemReq req = new fcPacket_UseCardExpPotionItemReq();
		req.item_no = item_no;
		req.hero_no = hero_no;
		fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
		return true;
	}
	public bool OpenRandomBoxItemReq(ulong item_no, bool is_group)
	{
		// The same local item check applies; is_group is passed through unchanged.
		ItemInfo info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(item_no);
		if (info == null) return false;
		fcPacket_OpenRandomBoxItemReq req = new fcPacket_OpenRandomBoxItemReq();
		req.item_no = item_no;
		req.is_group = is_group;
		fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
		return true;
	}

	public bool UseJokerItemReq(ulong hero_no, ulong item_no, uint use_item_value)
	{
		// Three local checks must pass before sending: the hero exists, the item exists, and the
		// item's value covers use_item_value; with an item value of 3 and a request for 5 it
		// returns false.
		HeroInfo herptinfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no);
		if(herptinfo == null) return false;

		ItemInfo info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(item_no);
		if (info == null) return false;

		if (info._value < use_item_value) return false;

		fcPacket_UseJokerItemReq req = new fcPacket_UseJokerItemReq();
		req.hero_no = hero_no;
		req.item_no = item_no;
		req.use_item_value = use_item_value;
		fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
		return true;
	}

	public bool Packet_UseChangeNickNameItemReq(string nick_name, SystemLanguage system_language, ulong item_no)
	{	
		fcPacket_UseChangeNickNameItemReq req = new fcPacket_UseChangeNickNameItemReq();
		// The SystemLanguage enum value is sent as a byte.
		req.language_type = (byte)system_language;
		// String.CopyTo writes the name's characters into the fixed char buffer from index 0; a
		// name longer than the buffer throws ArgumentOutOfRangeException, and slots after the name
		// keep whatever the request already held.
		nick_name.CopyTo(0,req.nick_name , 0, nick_name.Length);
		req.item_no = item_no;
		fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
		return true;

	}

	public bool Packet_UseChangeGuildNameItemReq(string guild_name, SystemLanguage system_language, ulong item_no)
	{

		fcPacket_UseChangeGuildNameItemReq req = new fcPacket_UseChangeGuildNameItemReq();
		req.language_type = (byte)system_language;
		// The guild name is copied the same way as the nickname, with the same buffer-length rule.
		guild_name.CopyTo(0,req.guild_name , 0, guild_name.Length);
		req.item_no = item_no;
		fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
		// Both rename requests always return true, since nothing is validated locally.
		return true;
	}

	public bool UseTimeLeapItemReq(ushort stage_key, byte hero_deck_index, byte preset_index, ulong item_no, uint repeat_count)
	{
		fcPacket_UseTimeLeapItemReq req = new fcPacket_UseTimeLeapItemReq();
		req.stage_key = stage_key;
		req.hero_deck_index = hero_deck_index;
		req.preset_index = preset_index;
		req.item_no = item_no;
		req.repeat_count = repeat_count;

		// The preset index is stored as the player's talent point preset before sending, so the
		// local value changes whether or not the server accepts the request.
		fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset = preset_index;

		fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
		return true;
	}
	#endregion
}
