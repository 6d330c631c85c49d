// Stand-in for the game server: the shared answers (rewards, stage records), answered from the player state.
using System.IO;

public partial class GameServer
{
	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushShared(PlayerState state)
	{
	}

	bool HandleShared(fcPacketType type, BinaryReader r, PlayerState state)
	{
		return false;
	}
}
