// Stand-in for the game server: the account, quest and lobby requests, answered from the player state.
using System.IO;

public partial class GameServer
{
	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushAccount(PlayerState state)
	{
	}

	bool HandleAccount(fcPacketType type, BinaryReader r, PlayerState state)
	{
		return false;
	}
}
