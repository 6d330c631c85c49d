/*
 * Applies a hero's new costume view option. Update stops on a nonzero result or an unknown hero.
 * Otherwise it stores the option on the hero, broadcasts a view-parts change carrying that hero,
 * and in the main scene refreshes the hero preview.
 */
using UnityEngine;

public class alnoDex_Packet_SetCostumeViewOptionAck : fcGameMessage
{
    public fcPacket_SetCostumeViewOptionAck _ack = new fcPacket_SetCostumeViewOptionAck();

	public alnoDex_Packet_SetCostumeViewOptionAck()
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

        HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_ack.hero_no);
        if (hero_info == null)
        {
            return false;
        }

        hero_info.costume_view_option = _ack.costume_view_option;        

        // Sent in every scene, and before the preview refresh below.
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_ViewParts_Change) { _data_object = hero_info });

        // 캐릭터 뷰 갱신을 먼저 해줘야 해서 보냄.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.Refresh, true, (int)StateInfoDataType.Stat, true);            
        }
        
		return false;

	}

}
