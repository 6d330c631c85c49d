/*
 * Base for queued game messages. A subclass implements Update, and a positive _delay_time holds
 * the message back until UpdateDelayTime has counted it down by each frame's delta. SendToBinder
 * then hands the finished message, keyed by its packet type, to the UI sync manager.
 */
using UnityEngine;

public abstract class fcGameMessage
{
    protected fcPacketType _packetType = fcPacketType.Packet_Nak;
    protected float _delay_time = 0.0f;
    protected bool _use_global_time = false;
    protected fcE_NET_TYPE _net_type;

    public fcPacketType p_PacketType
    {
        get { return _packetType; }
        set { _packetType = value; }
    }

	public fcE_NET_TYPE netType { set { _net_type = value; } }
    public virtual bool p_is_battle_message { get { return false; } }

    /// <summary>
    /// Counts down by the chosen frame delta and reports true once the delay is used up: 0.5 with
    /// 0.2 per frame gives 0.3, then 0.1, then true at -0.1.
    /// </summary>
    public bool UpdateDelayTime()
    {
        if (_use_global_time == true)
        {
            _delay_time -= fcGlobalObject.p_GlobalObject.p_delta_time;
        }
        else
        {
            _delay_time -= Time.deltaTime;
        }

        if (_delay_time <= 0)
        {
            return true;
        }

        return false;
    }

    public abstract bool Update();
    public virtual void SetData( byte[] pData ) {}

    public bool IsDelayRun()
    {
        return _delay_time > 0 ? true : false;
    }    

    public virtual void SendToBinder()
    {
		fcSingleton<fcSyncUIManager>.Instance.Notify(_packetType, this);
    }

    /// <summary>
    /// Relay state is a bit set where bit 0 marks start and bit 1 marks end, so 3 is both and 2 is
    /// end only.
    /// </summary>
    public bool IsRelayStart(byte state)
    {
        return (0 != (1 & state)) ? true : false;
    }

    public bool IsRelayEnd(byte state)
    {
        return (0 != (2 & state)) ? true : false;
    }
}
