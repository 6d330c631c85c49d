/*
 * Payload that holds a list of lobby hero entries, each with a hero key, a view byte and costume
 * keys.
 */
using System.Collections.Generic;

// 영웅 변경 혹은 코스튬 변경시.
public class fcSyncSendInfo_ChangeLobbyHero : fcSyncSendInfoBase
{
	public class LobbyHeroInfo
	{
		public int _hero_key;
		public byte _costumeCheckView;
		public List<int> _costume_key_list = new List<int>();
	}
	
	/// <summary>
	/// The constructor always overwrites this initial value with its type argument.
	/// </summary>
	private fcE_SyncSpecific _type = fcE_SyncSpecific.Hero_Lobby_ChangeHero;

	public List<LobbyHeroInfo> _lobby_hero_list = new List<LobbyHeroInfo>();

	public fcSyncSendInfo_ChangeLobbyHero(fcE_SyncSpecific type)
	{
		_type = type;
	}

	public override fcE_SyncSpecific p_type
	{
		get { return _type; }
	}

	/// <summary>
	/// Each call appends one entry. A null costume_keys array gives an empty costume list; for
	/// example, passing null, 7 and 1 stores an entry with no costumes.
	/// </summary>
	public void AddHeroInfo( int hero_key, int[] costume_keys, byte checkView)
	{
		LobbyHeroInfo info = new LobbyHeroInfo();
		info._hero_key = hero_key;
		info._costumeCheckView = checkView;
		if (costume_keys != null)
			info._costume_key_list.AddRange(costume_keys);
		
		_lobby_hero_list.Add( info );
	}


}
