/*
 * Applies the server result of enhancing a jewel. A nonzero result is ignored. Otherwise Update
 * replaces the player's gold with the server total and reports the difference, then stores the
 * updated jewel and rechecks the HasJewel tutorial condition. It also removes the consumed source
 * items. In the main scene it recalculates passive skill status for the jewel's hero, if any, and
 * refreshes the upgrade popup and the hero preview.
 */
using UnityEngine;

public class alnoDex_Packet_EnhanceJewelAck : fcGameMessage
{
    public fcPacket_EnhanceJewelAck _ack = new fcPacket_EnhanceJewelAck();

	public alnoDex_Packet_EnhanceJewelAck()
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

        // Holds the gold before the update despite its name; the value passed below is new minus
        // old, e.g. 5000 going to 3800 reports -1200.
        long increase_gold = fcSingleton<fcPlayerInfo>.Instance.CurrentGold;        
        fcSingleton<fcPlayerInfo>.Instance.CurrentGold      = _ack.result_gold;        
        fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddGold(fcSingleton<fcPlayerInfo>.Instance.CurrentGold - increase_gold);

        // 업데이트
        fcSingleton<fcPlayerInfo>.Instance.SetJewelInfo(_ack.jewelinfo, false);        
        fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasJewel); // alnoDex_Packet_RewardAck의 ApplyReward에서 함 체크를 하고, 이 부분도 필요해 보이므로 일단 둑쓰

        // Source entries with serial 0, or with no matching local item, are skipped; the others
        // have _value removed from that item.
        foreach (JewelEnhanceSourceInfo _source_info in _ack.sourceinfos)
        {
            if (_source_info._serial_no == 0)
            {
                continue;
            }

            ItemInfo info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(_source_info._serial_no);
            if (info == null)
            {
                continue;
            }            

            fcSingleton<fcPlayerInfo>.Instance.RemoveItem(_source_info._serial_no, _source_info._value);
        }

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            //강화/가공 들어가지는 결과에 따른 상태 설정           
            if (_ack.jewelinfo._hero_key > 0)
            {               
                // Only reached when the jewel carries a hero key above 0; that hero's passive
                // skill status is recalculated after the jewel change.
                HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(_ack.jewelinfo._hero_key);
                if (hero_info != null)
                {
                    fcSingleton<fcPlayerInfo>.Instance.CalcPassiveSkillStatusByHero(hero_info.hero_no);
                }               
            }            


            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_JewelryUpgradePopup, fcUI_Define.UI_JewelUpgradeMessageType.SetJewelryList);

            //현재 장착된 보석이 변경 됬은 수 있으니 보냄
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_JewelUpgradeRefresh) { _data_object = _ack.jewelinfo._jewel_no });
            fcUIManager.SendUIMessage(
                fcE_UI_Type.Popup_Hero_List_Preview,
                fcUI_Define.UI_HeroPopupMessageType.HeroPanel_Update_MenuButtonState, true);
        }
        return false;
	}
}
