/*
 * Keeps the player's local company product list in step with the server. The list reply copies
 * every filled slot into the player's product info. The make reply adds the new product, deletes
 * the consumed materials, sets the gold total, refreshes the making UI and starts the craft
 * sounds. The collect reply removes the finished product and starts the reward flow. In each class
 * SetData copies what Update needs out of the decoded packet, and the make and collect handlers
 * return early on a non-success result.
 */
using UnityEngine;

// 현재 진행중인 비밀상점 리스트
public class alnoDex_Packet_GetCompanyProductListAck : fcGameMessage
{
    System.Collections.Generic.List<CompanyProductInfo> _companyProductInfo = new System.Collections.Generic.List<CompanyProductInfo>();

    public alnoDex_Packet_GetCompanyProductListAck()
    {}

    public override void SetData(byte[] pData)
    {
        fcPacket_GetCompanyProductListAck ack = new fcPacket_GetCompanyProductListAck();
        ack.ByteToPacket(pData);
        
        // 받아온 정보를 적용
        const int MaxInfoCount = 20;
        // The packet has 20 fixed slots, and a _key of 0 is treated as empty. For example, keys 5,
        // 0, 9 followed by zeros keep two entries.
        for (int i = 0; i < MaxInfoCount; ++i)
        {
            if (ack.info[i]._key != 0)
            {
                _companyProductInfo.Add(ack.info[i]);
            }
        }
    }

    public override bool Update()
    {
        // 현재 진행중인 비밀상점 리스트 업데이트
        for (int i = 0; i < _companyProductInfo.Count; i++)
        {
            fcSingleton<fcPlayerInfo>.Instance.AddCompanyProductInfo(_companyProductInfo[i]);
        }

        return false;
    }
}

// 비밀상점 제작 요청에 대한 수락
public class alnoDex_Packet_MakeCompanyProductAck : fcGameMessage
{    
    byte _result;
    CompanyProductInfo _info = new CompanyProductInfo();
    System.Collections.Generic.List<SourceItemInfo> _delete_info = new System.Collections.Generic.List<SourceItemInfo>();
    uint _gold;

    public alnoDex_Packet_MakeCompanyProductAck()
    {}

    public override void SetData(byte[] pData)
    {
        fcPacket_MakeCompanyProductAck ack = new fcPacket_MakeCompanyProductAck();
        ack.ByteToPacket(pData);
        
        _result = ack.result;
        _info = ack.info;
        _gold = ack.gold;
        const int MaxMaterial = 4;
        // Up to 4 material slots are read. Null slots and slots with serial number 0 are skipped,
        // so only filled entries reach DeleteByRewardType.
        for (int i = 0; i < MaxMaterial; ++i)
        {
            if ( ack.delete_info[i] != null && ack.delete_info[i]._serial_no != 0)
            {
                _delete_info.Add(ack.delete_info[i]);
            }
        }
    }

    public override bool Update()
    {
        // On failure nothing is applied and no message is shown.
        if (_result != (byte)PACKET_ERROR_TYPE.PACKET_ERROR_TYPE_SUCCESS)
        {
            return false;
        }
        
        // 새로운 제품정보 삽입
        fcSingleton<fcPlayerInfo>.Instance.AddCompanyProductInfo( _info );

        // 소모품 목록 삭제
        for (int i = 0; i < _delete_info.Count; i++)
        {
            fcSingleton<fcPlayerInfo>.Instance.DeleteByRewardType( _delete_info[i] );
        }

        // 슬롯 갱신
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            fcUI_CompanyScrollPanel.instance.UpdateAllSlot();
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenMaterial, (int)fcUI_InventoryPanel.fcE_Sub_Type.Refresh, true); // inventory 갱신
            fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Npc_Making_Result);
        }
        

        // 골드 업데이트
        long oldValue = fcSingleton<fcPlayerInfo>.Instance.CurrentGold;
        fcSingleton<fcPlayerInfo>.Instance.CurrentGold = _gold;
        fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddGold(fcSingleton<fcPlayerInfo>.Instance.CurrentGold - oldValue);

        fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Npc_Making, (int)fcUI_MAKING_CMD.REFRESH_BTN_STATUS ); // inventory 갱신
        
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.CRAFT_MAKING_START, true, 1f, false);
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.CRAFT_MAKING_CLOCK, true, 1f, false);

        return false;
    }
}

// 비밀상점 아이템 획득 요청에 대한 수락
public class alnoDex_Packet_GetCompletedCompanyProductAck : fcGameMessage
{    
    byte _result;
    int _product_key;

    public alnoDex_Packet_GetCompletedCompanyProductAck()
    {}

    public override void SetData(byte[] pData)
    {
        fcPacket_GetCompletedCompanyProductAck ack = new fcPacket_GetCompletedCompanyProductAck();
        ack.ByteToPacket(pData);
        
        _result = ack.result;
        _product_key = ack.product_key;
    }

    public override bool Update()
    {
        // Only the inventory full codes show a message, each with its own equipment type, and
        // accessories use Equipment_Accessory1. Other codes are silent.
        if (_result != (byte)PACKET_ERROR_TYPE.PACKET_ERROR_TYPE_SUCCESS)
        {
            switch (_result)
            {
                // A missing product shows no message.
                case (byte)PACKET_ERROR_TYPE.IMMEDIATELY_COMPLETE_COMPANY_PRODUCT_NOT_EXIST_PRODUCT:
                    break;
                case (byte)PACKET_ERROR_TYPE.PLAYER_INVENTORY_FULL_WEAPON:
                    fcUIUtil.ShowLimitEquipmentErrMassege(EQUIPMENT_TYPE.Equipment_Weapon);
                    break;
                case (byte)PACKET_ERROR_TYPE.PLAYER_INVENTORY_FULL_ARMOR:
                    fcUIUtil.ShowLimitEquipmentErrMassege(EQUIPMENT_TYPE.Equipment_Armor);
                    break;
                case (byte)PACKET_ERROR_TYPE.PLAYER_INVENTORY_FULL_ACCESSARY:
                    fcUIUtil.ShowLimitEquipmentErrMassege(EQUIPMENT_TYPE.Equipment_Accessory1);
                    break;
            }
            return false;
        }


        // The product is removed by key before its slot is updated, so the panel redraws that slot
        // from the already changed list.
        fcSingleton<fcPlayerInfo>.Instance.RemoveCompanyProductInfo( _product_key );
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            fcUI_CompanyScrollPanel.instance.UpdateSlot( _product_key );
        }
        fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Npc_Making, (int)fcUI_MAKING_CMD.REFRESH_BTN_STATUS ); // inventory 갱신


        // 보상 오픈
        fcContentRewardInfo reward_info = fcSingleton<fcUIManager>.Instance.CreateContentsRewardInfo(ContentsRewardType.CompanyProduct);
        reward_info._int_param = _product_key;
        fcUI_WaitingMessageManager.instance.Show(fcPacketType.Packet_RewardAck, 10f);

        return false;
    }
}
