using UnityEngine;

/// <summary>
/// Polls a ping to a game server address and stores its time in fcNetManager when it completes.
/// Gives up after fcPingInfo.UPDATE_TIME, leaving the value at -1.
/// </summary>
public class alnoDex_Check_Server_Ping : fcGameMessage
{
	private const float CHECK_INTERVAL = 0.1f;

	private Ping _ping;
	private float _wait_time;

	public alnoDex_Check_Server_Ping(Ping ping)
	{
		_ping = ping;
	}

	public override bool Update()
	{
		if (_ping.isDone)
		{
			fcSingleton<fcNetManager>.Instance.SetPingInfo(_ping.ip, _ping.time);
			return false;
		}

		_wait_time += CHECK_INTERVAL;
		if (_wait_time >= fcNetManager.fcPingInfo.UPDATE_TIME)
		{
			return false;
		}

		// A pending delay keeps the message queued for another poll.
		_delay_time = CHECK_INTERVAL;
		return true;
	}

	public override void SendToBinder()
	{
	}
}
