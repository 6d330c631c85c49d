using UnityEngine;

public class alnoDex_Packet_EquipJewelAck : fcGameMessage
{
    public fcPacket_EquipJewelAck _ack = new fcPacket_EquipJewelAck();

	public alnoDex_Packet_EquipJewelAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);	
	}

	/// <summary>
	/// Failure is silent. A nonzero unequip_jewel_no means the costume already held a jewel, and
	/// that jewel is released before the new one is set.
	/// </summary>
	public override bool Update()
	{	
        if (_ack.result != 0)
        {
            return false;
        }

        // This lookup result is never used.
        fcJewelInfo jewel_info = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(_ack.equip_jewel_no);

        if (_ack.unequip_jewel_no != 0)
        {
            fcSingleton<fcPlayerInfo>.Instance.SetCostumeEquipStateAndJewelByHero(_ack.hero_key, 0, _ack.unequip_jewel_no);
        }

        fcSingleton<fcPlayerInfo>.Instance.SetCostumeEquipStateAndJewelByHero(_ack.hero_key, _ack.costume_key, _ack.equip_jewel_no);

        CostumeInfo costume_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroOwnCostumeInfo(_ack.hero_key, _ack.costume_key);
        if (costume_info != null)
        {
            // The costume's own jewel number is written after the hero-level state, so both agree.
            costume_info._jewle_no = _ack.equip_jewel_no;
        }

        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_JewelUpdate) { _data_int1 = _ack.costume_key }); 
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo));

        fcUIManager.SendUIMessage(
            fcE_UI_Type.Popup_Hero_List_Preview,
            fcUI_Define.UI_HeroPopupMessageType.HeroPanel_Update_MenuButtonState, true);

        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.JEWEL_PUTON_COSTUME, true, 1.0f);

        return false;
	}
}
