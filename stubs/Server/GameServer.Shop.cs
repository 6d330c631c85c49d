// Stand-in for the game server: the shop and town requests, answered from the player state.
using System.IO;

public partial class GameServer
{
	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushShop(PlayerState state)
	{
	}

	bool HandleShop(fcPacketType type, BinaryReader r, PlayerState state)
	{
		return false;
	}
}
