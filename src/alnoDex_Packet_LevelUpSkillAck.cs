//==============================
// 영웅의 스킬을 올린다.
//==============================
public class alnoDex_Packet_LevelUpSkillAck : fcGameMessage
{
	/// <summary>
	/// A nonzero value means the level-up failed, and Update then returns without changing
	/// anything.
	/// </summary>
	private byte _result = 0;               // 결과
	private ulong _hero_no;					// 영웅번호
	private int _skill_key;					// 스킬키
	private byte _result_level  = 0;   		
	/// <summary>
	/// Holds the player's gold total after the level-up, not the cost; Update assigns it to
	/// CurrentGold.
	/// </summary>
	private uint _result_gold = 0;

	public alnoDex_Packet_LevelUpSkillAck()
	{
	
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_LevelUpSkillAck packet = new fcPacket_LevelUpSkillAck();
		packet.ByteToPacket(pData);

		this._result		= packet.result;
		this._hero_no		= packet.hero_no;
		this._skill_key = packet.skill_key;
		this._result_gold   = packet.result_gold;
		this._result_level = packet.result_level;
	}

	public override bool Update()
	{
		if (_result != 0)
		{
			return false;
		}

        long beforeGold = fcSingleton<fcPlayerInfo>.Instance.CurrentGold;
        fcSingleton<fcPlayerInfo>.Instance.CurrentGold = _result_gold;
        // The gold display receives the difference between the new and old totals; for example,
        // 5000 before and 4200 after gives -800.
        fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddGold(fcSingleton<fcPlayerInfo>.Instance.CurrentGold - beforeGold);

		// A fresh skill info carries only the hero, the skill and the new level, and SetSkillInfo
		// applies it to the player info.
		HeroSkillInfo skillInfo = new HeroSkillInfo();
		skillInfo.hero_no = _hero_no;
		skillInfo.skill_key = _skill_key;
		skillInfo.skill_level = _result_level;

		fcSingleton<fcPlayerInfo>.Instance.SetSkillInfo(skillInfo);

		// The preview popup receives the hero number and skill key so it can show the level-up.
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.SkillLevelUp, (object)_hero_no, _skill_key);

		return false;
	}
}
