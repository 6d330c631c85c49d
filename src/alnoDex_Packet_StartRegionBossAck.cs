/// <summary>
/// Handles the reply to a region boss battle start. On success Update finds the boss, stores the
/// stage key, play count, selected boss and battle speed, then queues a battle loading message. The
/// message is told whether the current scene is already the battle scene. On failure it picks a
/// text key from the result code and shows it in a message box.
/// </summary>
public class alnoDex_Packet_StartRegionBossAck : fcGameMessage
{
	private int _result;
	private int _stage_key;
	private long _region_boss_no;
	private byte _play_cnt;
	private byte _battle_speed_type;

	public alnoDex_Packet_StartRegionBossAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_StartRegionBossAck p = new fcPacket_StartRegionBossAck();
		p.ByteToPacket( pData );

		this._result = p._result;
		this._stage_key = p._stage_key;
		this._region_boss_no = p._region_boss_no;
		this._play_cnt = p._play_cnt;
		this._battle_speed_type = p._battle_speed_type;
	}

	public override bool Update( )
	{
        if (_result == 0)
        {
            fcRegionBossData region_boss_data = fcSingleton<fcPlayerInfo>.Instance.FindRegionBossData(this._region_boss_no);
            if (region_boss_data == null)
            {
                // If the boss is not known, nothing is set and no battle loading message is
                // queued.
                return false;
            }

            fcSingleton<fcPlayerInfo>.Instance._lastMiniMapInfo_StageBoss.SetStageKey(this._stage_key);
            region_boss_data._region_boss_info._play_cnt = this._play_cnt;
            fcSingleton<fcBattleManager>.Instance._select_region_boss_no = this._region_boss_no;

            fcSingleton<fcBattleManager>.Instance.SetBattleSpeedType((BATTLE_SPEED_TYPE)this._battle_speed_type, StageType.RegionBoss);
            // The second argument is true only when the current scene is the battle scene.
            fcSingleton<fcGameMessageManager>.Instance.AddMessage(new alnoDex_BattleLoadingAck(this._stage_key, (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene)));
        }
	    else
	    {
			string _text = string.Empty;

			// Code 100 and code 110 each have their own text, and any other code gets the general
			// start error. Code 110 also sends a shop open check to the stage boss start popup
			// with the ticket pass type.
			switch(_result)
			{
				case 100 : _text = "SYSTEM_BATTLESTART_ERR2"; break;
				case 110: _text = "PlayerTalentPopup_NotUsablePreset";
                    fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_StageBossStart, (int)fcE_UI_Common_StageBossStartPopup_MessageType.ShopOpenCheck, (int)fcE_GemohunterPassType.ORIHARUKON_TICKET);
					break;
				default		 : _text = "SYSTEM_BATTLESTART_ERR"; break;
			}
			
			// The chosen key is looked up as game text before it is shown, so _text holds a key,
			// not the displayed words.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText( _text , true), fcE_MESSAGEBOX_TYPE.OK);
            
			return false;
		}

		return false;
	}
}
