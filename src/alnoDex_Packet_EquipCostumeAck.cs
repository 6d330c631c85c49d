/*
 * Applies the server result of equipping or unequipping a costume on a hero. SetData copies four
 * fields out of the decoded packet. On result 0, Update edits the hero's eight-slot costume key
 * list, records the slot number on the owned costume and updates that hero's costume jewel. It
 * then refreshes the hero preview and broadcasts ability and costume-equip sync notifications.
 * Result 100 shows a localized failure box.
 */
using UnityEngine;

public class alnoDex_Packet_EquipCostumeAck : fcGameMessage
{
    public byte _result;
    public ushort _hero_key;    
    /// <summary>
    /// Zero selects the removal branch in Update; any other value selects the equip branch.
    /// </summary>
    public byte _costume_slot_no;     
    public int _costume_key;    	

    public alnoDex_Packet_EquipCostumeAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_EquipCostumeAck _ack = new fcPacket_EquipCostumeAck();
        _ack.ByteToPacket(pData);
        _result = _ack.result;
        _hero_key = _ack.hero_key;
        _costume_slot_no = _ack.costume_slot_no;
        _costume_key = _ack.costume_key;
    }

    public override bool Update()
    {
        switch (_result)
        {
            case 0:
                {
                    HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(_hero_key);
                    if (hero_info != null)
                    {
                        fcHeroEquipCostumeInfo hero_equip_costume = fcSingleton<fcPlayerInfo>.Instance.GetHeroEquipCostuemInfo(hero_info.hero_no);        
                        
                        //변경 전 껴 있는 강화의 슬롯을 0으로 한다.
                        //다른 슬롯의 장착 중인 것을 변경해야 되서 이런 로직이
                        if (_costume_slot_no == 0)
                        {
                            // Clears only the first slot holding this costume key; if no slot
                            // holds it, the list is unchanged.
                            for (int i = 0; i < 8; i++)
                            {
                                if (hero_equip_costume.costume_key_list[i] == _costume_key)
                                {
                                    hero_equip_costume.costume_key_list[i] = 0;

                                    break;
                                }
                            }
                        }
                        //장착인 경우 0인 슬롯만 찾아 설정
                        else
                        {
                            // Places the key in the first empty slot, e.g. [12,0,7,0,...] with key
                            // 9 becomes [12,9,7,0,...]; a full list is left unchanged.
                            for (int j = 0; j < 8; j++)
                            {
                                if (hero_equip_costume.costume_key_list[j] == 0)
                                {
                                    hero_equip_costume.costume_key_list[j] = _costume_key;

                                    break;
                                }
                            }
                        }

                        CostumeInfo costume_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroOwnCostumeInfo(_hero_key, _costume_key);
                        if (costume_info != null)
                        {
                            // Stores the reply's slot number, so a removed costume ends with slot
                            // 0.
                            costume_info._slot_no = _costume_slot_no;                            
                            // Called with the costume's jewel number in both the equip and the
                            // removal case.
                            fcSingleton<fcPlayerInfo>.Instance.SetCostumeJewelByHero(hero_info, costume_info._jewle_no);
                        }
                        
                        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
                        {
                            //업데이트가 늦는 문제가 있어 호출 순서가 중요
                            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.Refresh, true, (int)StateInfoDataType.Stat, true);
                            fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_List_Preview_Costume);
                        }

                        // Sent even outside the main scene, unlike the preview refresh above.
                        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo));
                        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_CostumeEquip(_hero_key, _costume_key, _costume_slot_no));
                    }
                }
                break;

            default:
                // Only code 100 has a message; any other nonzero result produces no UI.
                switch (_result)
                {
                    case 100:
                        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_CostumeEquip_Fail_100"), fcE_MESSAGEBOX_TYPE.OK);
                        break;
                }
                break;
        }

        return false;
    }
}
