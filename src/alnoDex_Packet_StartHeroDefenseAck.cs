/*
 * Starts a hero defense battle. SetData copies the stage key and two match infos and zeroes both
 * teams' damage scores. Update replaces the battle manager's match info list with copies and
 * queues a battle loading message for the stage.
 */
using UnityEngine;

public class alnoDex_Packet_StartHeroDefenseAck : fcGameMessage
{
    private ushort _stage_key;
    private HeroDefenseMatchInfo[] _match_info = new HeroDefenseMatchInfo[2];

    public alnoDex_Packet_StartHeroDefenseAck() { }

    public override void SetData(byte[] pData)
    {
        fcPacket_StartHeroDefenseAck ack = new fcPacket_StartHeroDefenseAck();
        ack.ByteToPacket(pData);

        _stage_key = ack.stage_key;
        for (int i = 0; i < _match_info.Length; ++i)
        {
            _match_info[i] = new HeroDefenseMatchInfo();
            _match_info[i].Copy(ack.match_info[i]);
        }

        // The reset happens in SetData, so the scores are already zero before Update queues the
        // loading message.
        fcSingleton<fcBattleManager>.Instance.playerTeamTotalDamageScore = 0f;
        fcSingleton<fcBattleManager>.Instance.enemyTeamTotalDamageScore = 0f;
    }

    public override bool Update()
    {       
        fcSingleton<fcBattleManager>.Instance.heroDefenseMatchInfo.Clear();
        foreach (HeroDefenseMatchInfo match_info in _match_info)
        {
            fcSingleton<fcBattleManager>.Instance.heroDefenseMatchInfo.Add(new HeroDefenseMatchInfo(match_info));
        }

        // The second argument is true when the current scene is already the battle scene.
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new alnoDex_BattleLoadingAck(_stage_key, (fcE_GAME_SCENE_TYPE.BattleScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType), false));

        return false;
    }
}
