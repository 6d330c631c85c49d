// Stand-in for the game server: the friend, mail, guild, chat and ranking requests, answered from the player state.
using System.IO;

public partial class GameServer
{
	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushSocial(PlayerState state)
	{
	}

	bool HandleSocial(fcPacketType type, BinaryReader r, PlayerState state)
	{
		return false;
	}
}
