// Stand-in for the game server: the hero requests, answered from the player state.
using System.IO;

public partial class GameServer
{
	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushHeroes(PlayerState state)
	{
	}

	bool HandleHeroes(fcPacketType type, BinaryReader r, PlayerState state)
	{
		return false;
	}
}
