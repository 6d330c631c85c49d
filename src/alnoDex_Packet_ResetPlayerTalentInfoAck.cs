/*
 * Applies the server's reply to a talent reset: SetData decodes the result, hero class and
 * remaining talent points, then Update, only on success, stores the points, drops that hero
 * class's talent info, and refreshes the talent popup and the hero lobby tag.
 */
using UnityEngine;

public class alnoDex_Packet_ResetPlayerTalentInfoAck : fcGameMessage
{
	byte _result;
	/// <summary>
	/// Count stays as the placeholder until SetData casts the received byte into a hero class.
	/// </summary>
	fcE_HERO_CLASS _heroClass = fcE_HERO_CLASS.Count;
	int _result_talent_point;

	public alnoDex_Packet_ResetPlayerTalentInfoAck() {}

	public	override void SetData(byte[] pData)
	{
		fcPacket_ResetPlayerTalentInfoAck	packet = new fcPacket_ResetPlayerTalentInfoAck();
		packet.ByteToPacket(pData);

		_result = packet._result;
		_heroClass = (fcE_HERO_CLASS)packet._hero_class;
		_result_talent_point = packet._result_talent_point;
	}


	public	override bool Update()
	{
		// Any non-success result leaves player data and UI untouched.
		if( _result != (byte)ResultCode.SUCCESS ) return false;

		fcSingleton< fcPlayerInfo>.Instance.playerBasicInfo.talent_point = _result_talent_point;

		fcSingleton<fcPlayerInfo>.Instance.RemovePlayerTalentInfo( _heroClass );

		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Talent, (int)fcE_TalentUI_Kind.UpTalentResultForHero );
		fcSingleton<fcUIManager>.Instance.UpdateNewTag(fcE_UI_Type.Slide_Hero_Lobby, 0);	
		
		return	false;
	}
}
