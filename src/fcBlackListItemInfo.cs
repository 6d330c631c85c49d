/*
 * Read-only pair of a blocked chat user's display name and player number, fixed by the
 * constructor.
 */
using UnityEngine;

public class fcBlackListItemInfo  
{
	private string _userName = string.Empty;
	private ulong _playerNo;
	
	
	public fcBlackListItemInfo(string name, ulong playerNo)
	{
		_userName = name;
		_playerNo = playerNo;
	}
	

	public string p_UserName { get { return _userName; } }
	public ulong p_PlayerNo { get { return _playerNo; } }
}
