/*
 * Applies the server result of swapping one equipped costume for another on a hero. On result 0,
 * Update frees the unequipped key's slot in the hero's eight-slot list and puts the new key in the
 * first empty slot. It resets the old costume's slot and detaches its jewel, then sets the new
 * costume's slot and attaches its jewel. Finally it refreshes the preview in the main scene and
 * sends ability and exchange-result notifications. A nonzero result shows a message box.
 */
using UnityEngine;

public class alnoDex_Packet_ExchangeCostumeAck : fcGameMessage
{
    public fcPacket_ExchangeCostumeAck _ack = new fcPacket_ExchangeCostumeAck();
    public alnoDex_Packet_ExchangeCostumeAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        if (_ack.result == 0)
        {
            HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(_ack.hero_key);
            if (hero_info != null)
            {                
                fcHeroEquipCostumeInfo hero_equip_costume = fcSingleton<fcPlayerInfo>.Instance.GetHeroEquipCostuemInfo(hero_info.hero_no);                                
                // Removal runs before insertion so the freed slot can take the new key, e.g.
                // [4,6,0,...] swapping 6 for 8 becomes [4,8,0,...].
                for (int i = 0; i < 8; i++)
                {                                        
                    if (hero_equip_costume.costume_key_list[i] == _ack.unequip_costume_key)
                    {
                        hero_equip_costume.costume_key_list[i] = 0;
                        
                        break;
                    }
                }

                for (int j = 0; j < 8; j++)
                {                                        
                    if (hero_equip_costume.costume_key_list[j] == 0)
                    {
                        hero_equip_costume.costume_key_list[j] = _ack.equip_costume_Key;
                        
                        break;
                    }
                }

                CostumeInfo new_costume_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroOwnCostumeInfo(_ack.hero_key, _ack.equip_costume_Key);
                CostumeInfo old_costume_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroOwnCostumeInfo(_ack.hero_key, _ack.unequip_costume_key);

                // Detaching runs before attaching, so the old costume's jewel is removed before
                // the new costume's jewel is added.
                if (old_costume_info != null)
                {
                    old_costume_info._slot_no = 0;
                    fcSingleton<fcPlayerInfo>.Instance.DetachCostumeJewelByHero(hero_info, old_costume_info._jewle_no);
                }                
                
                if (new_costume_info != null)
                {
                    new_costume_info._slot_no = _ack.costume_slot_no;    
                    fcSingleton<fcPlayerInfo>.Instance.AttachCostumeJewelByHero(hero_info, new_costume_info._jewle_no);
                }
                                
                if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
                {
                    fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.Refresh, true, (int)StateInfoDataType.Stat, true);
                    fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_List_Preview_Costume);
                }

                fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo));
                // Carries the hero key and the newly equipped costume key to listeners.
                fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_ExchangeResult) { _data_int1 = _ack.hero_key, _data_int2 = _ack.equip_costume_Key });
            }
        }
        else
        {

            // The text lookup key is built with the numeric result appended, e.g. code 5 gives a
            // key ending in ": 5".
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("alnoDex_Packet_ExchangeCostumeAck Fail : " + _ack.result), fcE_MESSAGEBOX_TYPE.OK);
        }

        
        return false;
    }
}
