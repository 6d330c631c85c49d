// Stand-in for the game server: the battle-mode requests, answered from the player state.
using System.IO;

public partial class GameServer
{
	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushModes(PlayerState state)
	{
	}

	bool HandleModes(fcPacketType type, BinaryReader r, PlayerState state)
	{
		return false;
	}
}
