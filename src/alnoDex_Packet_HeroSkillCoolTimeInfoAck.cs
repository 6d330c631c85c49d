/*
 * Queues hero skill cooldown entries. SetData copies the first info_cnt entries from the packet
 * into a list, and Update appends each of them to fcBattleManager.lstHeroSkillCoolTime.
 */
using System.Collections.Generic;
using UnityEngine;

public class alnoDex_Packet_HeroSkillCoolTimeInfoAck : fcGameMessage
{
	byte _count;
	List< HeroSkillCoolTimeInfo > _collTimeList = new List<HeroSkillCoolTimeInfo>();

	public alnoDex_Packet_HeroSkillCoolTimeInfoAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		fcPacket_HeroSkillCoolTimeInfoAck pPacket = new fcPacket_HeroSkillCoolTimeInfoAck();
		pPacket.ByteToPacket(pData);

		_count = pPacket.info_cnt;
		// The byte index matches the byte count, so at most 255 entries are read.
		for (byte i = 0; i < _count; ++i)
		{
			_collTimeList.Add(pPacket.hero_skill_cool_time_infos[i]);
		}
	}

	public override bool Update()
	{
		for (int i = 0; i < _collTimeList.Count; ++i)
		{
			fcBattleManager.Instance.lstHeroSkillCoolTime.Add(_collTimeList[i]);
		}
		return false;
	}
}
