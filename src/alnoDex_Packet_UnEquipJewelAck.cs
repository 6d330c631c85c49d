/*
 * Applies the server result of removing a jewel from a hero's costume. On result 0, Update clears
 * the jewel from the hero using costume key 0 and sets the owned costume's jewel number to 0. It
 * then sends jewel and ability sync notifications and plays the put-off sound.
 */
using UnityEngine;

public class alnoDex_Packet_UnEquipJewelAck : fcGameMessage
{
    public fcPacket_UnEquipJewelAck _ack = new fcPacket_UnEquipJewelAck();

	public alnoDex_Packet_UnEquipJewelAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);	
	}

	public override bool Update()
	{
        if (_ack.result != 0)
        {
            return false;
        }

        // Costume key 0 here matches the replaced-jewel step in the equip-jewel reply.
        fcSingleton<fcPlayerInfo>.Instance.SetCostumeEquipStateAndJewelByHero(_ack.hero_key, 0, _ack.unequip_jewel_no);

        CostumeInfo costume_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroOwnCostumeInfo(_ack.hero_key, _ack.costume_key);
        if (costume_info != null)
        {
            costume_info._jewle_no = 0;
        }

        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_JewelUpdate) { _data_int1 = _ack.costume_key });
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo));

        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.JEWEL_PUTOFF_COSTUME, true, 1.0f);       

		return false;
	}
}
