// Stand-in for the game server: the account, quest and lobby requests, answered from the player state.
using System;
using System.IO;
using System.Net;

public partial class GameServer
{
	bool _paused;

	/// <summary>
	/// Pushed after a good CheckLogin, before GetLoginPlayerInfoAck.
	/// </summary>
	void PushAccount(PlayerState state)
	{
	}

	bool HandleAccount(fcPacketType type, BinaryReader r, PlayerState state)
	{
		switch (type)
		{
			case fcPacketType.Packet_LoginReq:
				{
					long account_no = r.ReadInt64();
					string token = ReadChars(r, 1025);
					uint session_id = r.ReadUInt32();
					_account = state.FindAccount(account_no);
					bool ok = _account != null && token.Length > 0 && token == _account.Token;
					PlayerState.PlayerData player = ok ? state.FindPlayer(_account.PlayerNo) : null;
					Send(fcPacketType.Packet_LoginAck, w =>
					{
						w.Write((byte)(ok ? 0 : 1));
						w.Write((ulong)account_no);
						w.Write(session_id);
						for (int i = 0; i < 5; i++)
						{
							w.Write(player != null && i == 0 ? player.PlayerNo : 0UL);
							w.Write(player != null && i == 0 ? player.Level : (byte)0);
							WriteChars(w, player != null && i == 0 ? player.Nickname : "", 21);
						}
					});
					return true;
				}
			case fcPacketType.Packet_GetGameplayReq:
				{
					ulong player_no = r.ReadUInt64();
					ushort gameplay_no = r.ReadUInt16();
					Send(fcPacketType.Packet_GetGameplayAck, w =>
					{
						w.Write((byte)(_account != null && player_no == _account.PlayerNo ? 0 : 6));
						WriteChars(w, "127.0.0.1", 66);
						w.Write(BitConverter.ToUInt32(IPAddress.Loopback.GetAddressBytes(), 0));
						w.Write((ushort)Program.s_game_port);
						w.Write(gameplay_no == 0 ? (ushort)1 : gameplay_no);
					});
					return true;
				}
			case fcPacketType.Packet_CheckLoginReq:
				{
					long account_no = r.ReadInt64();
					r.ReadInt32();
					r.ReadInt32();
					string token = ReadChars(r, 1025);
					r.ReadUInt32();
					ulong player_no = r.ReadUInt64();
					_account = state.FindAccount(account_no);
					bool ok = _account != null && token == _account.Token && player_no == _account.PlayerNo;
					// An account with no player yet gets a new one, nameless until the user creates a nickname.
					if (ok && player_no == 0)
					{
						state.CreatePlayer(_account);
						state.Save();
					}
					_player = ok ? state.FindPlayer(_account.PlayerNo) : null;
					ok = _player != null;
					Send(fcPacketType.Packet_CheckLoginAck, w => { w.Write((byte)(ok ? 0 : 1)); w.Write(false); });
					if (ok)
					{
						SendLoginPushes(state);
					}
					return true;
				}
			case fcPacketType.Packet_CreateNickNameReq:
				{
					r.ReadByte();
					string name = ReadChars(r, 21).Trim();
					// CREATE_NICK_NAME_ACK_TYPE: 0 success, 1 duplicated, 2 unavailable word.
					byte result = (byte)(name.Length == 0 ? 2 : state.Players.Exists(p => p != _player && p.Nickname == name) ? 1 : 0);
					if (result == 0)
					{
						_player.Nickname = name;
						state.Save();
					}
					Send(fcPacketType.Packet_CreateNickNameAck, w => { w.Write(result); WriteChars(w, name, 21); });
					return true;
				}
			case fcPacketType.Packet_StartTutorialReq:
				{
					ushort stage_key = r.ReadUInt16();
					r.ReadInt32();
					_battle_no++;
					_paused = false;
					Send(fcPacketType.Packet_StartTutorialAck, w => { w.Write((byte)0); w.Write(stage_key); });
					SetUpRoom(state);
					return true;
				}
			case fcPacketType.Packet_BattlePauseReq:
				{
					byte pause = r.ReadByte();
					_paused = pause != 0;
					Send(fcPacketType.Packet_BattlePauseAck, w => { w.Write(pause); w.Write(0f); });
					return true;
				}
			case fcPacketType.Packet_CompleteTutorialReq:
				{
					int key = r.ReadInt32();
					if (!_player.CompletedTutorials.Contains(key))
					{
						_player.CompletedTutorials.Add(key);
						state.Save();
					}
					Send(fcPacketType.Packet_CompleteTutorialAck, w => { w.Write((byte)0); w.Write(key); });
					return true;
				}
		}
		return false;
	}
}
