/*
 * Loads skill info for heroes. SetData copies the non-null entries among the first _info_cnt of
 * the packet's skill list, and Update passes each one to the player info's SetSkillInfo.
 */
using System.Collections.Generic;
//=====================================
// 모든 영웅들의 스킬 정보를 가지고 온다. 
//=====================================
public class alnoDex_Packet_GetHeroSkillListAck : fcGameMessage
{
	/// <summary>
	/// Because this is a byte, at most 255 entries are read.
	/// </summary>
	private byte _info_cnt = 0;
	private List<HeroSkillInfo> _hero_skill_infos = new List<HeroSkillInfo>();

	public alnoDex_Packet_GetHeroSkillListAck()
	{
	
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetHeroSkillListAck packet = new fcPacket_GetHeroSkillListAck();
		packet.ByteToPacket(pData);

		this._info_cnt = packet.info_cnt;

		for (int i = 0; i < _info_cnt; ++i)
		{
			if (packet.hero_skill_infos[i] != null)
			{
				_hero_skill_infos.Add(packet.hero_skill_infos[i]);
			}
		}       
	}

	public override bool Update()
	{
		for (int i = 0; i < _hero_skill_infos.Count; ++i )
		{
			fcSingleton<fcPlayerInfo>.Instance.SetSkillInfo(_hero_skill_infos[i]);
		}
		return false;
	}
}
