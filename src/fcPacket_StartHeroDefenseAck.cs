/*
 * Decodes a UInt16 stage key followed by two HeroDefenseMatchInfo records, each created and then
 * filled from the stream.
 */
using System;

public class fcPacket_StartHeroDefenseAck : fcPacketBase_Ack
{
    public UInt16 stage_key;

                              // MAX:2
    public HeroDefenseMatchInfo[] match_info = new HeroDefenseMatchInfo[2];


    public fcPacket_StartHeroDefenseAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_StartHeroDefenseAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        this.Deserialize(ref stream, ref this.stage_key);

        // The loop bound follows the array's length, which is 2, so resizing match_info changes
        // how many records are read.
        for (int i = 0; i < match_info.Length; i++)
        {
            match_info[i] = new HeroDefenseMatchInfo();
            match_info[i].Deserialize(ref stream);
        }

    }
    #endregion

}
