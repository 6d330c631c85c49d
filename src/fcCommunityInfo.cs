/*
 * Keeps one buddy list per buddy type, plus a separate list of player numbers added from chat. The
 * constructor creates every per-type list, so lookups and removals by type never meet a null list.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcCommunityInfo
{
	/// <summary>
	/// Indexed by casting fcE_Buddy_Type to int, one slot per value below Count; other values make
	/// lookups throw.
	/// </summary>
	private List<BuddyInfo>[] _buddy_info_list = new List<BuddyInfo>[(int)fcE_Buddy_Type.Count];
	/// <summary>
	/// Add does not check for duplicates, and Remove drops only the first matching number.
	/// </summary>
	private List<ulong> _chatAddFriend_list = new List<ulong>();

	public fcCommunityInfo()
	{
		for(int i = 0; i < _buddy_info_list.Length; ++i)
		{
			_buddy_info_list[i] = new List<BuddyInfo>();
		}
	}

	public BuddyInfo GetBuddyInfo(fcE_Buddy_Type buddy_type, ulong player_no)
	{
		List<BuddyInfo> buddy_info_list = GetBuddyInfoList(buddy_type);
		// Returns the first entry with that player number, or null when none matches.
		return buddy_info_list.Find(item => item._player_no == player_no);
	}

	public List<BuddyInfo> GetBuddyInfoList (fcE_Buddy_Type buddy_type)
	{
		// Hands out the stored list itself, so changes made by callers alter this object's state.
		return _buddy_info_list[(int)buddy_type];
	}

	public void AddBuddyInfo (fcE_Buddy_Type buddy_type, BuddyInfo buddy_info)
	{
		_buddy_info_list[(int)buddy_type].Add(buddy_info);
	}

	public void RemovBuddyInfo (fcE_Buddy_Type buddy_type, ulong player_no)
	{
		// Only the first entry with that player number is removed; an unknown number changes
		// nothing.
		BuddyInfo buddyInfo = _buddy_info_list[(int)buddy_type].Find(item => item._player_no == player_no);
		if(null != buddyInfo)
		{
			_buddy_info_list[(int)buddy_type].Remove(buddyInfo);
		}
	}

	public void Clear(fcE_Buddy_Type buddy_type)
	{
		_buddy_info_list[(int)buddy_type].Clear();
	}

	public void ClearAll()
	{
		for(int i = 0; i < _buddy_info_list.Length; ++i)
		{
			_buddy_info_list[i].Clear();
		}

		_chatAddFriend_list.Clear();
	}

	public void AddChatFriendPlayer(ulong playerNo)
	{
		_chatAddFriend_list.Add(playerNo);
	}

	public bool ContainChatFriendPlayer(ulong playerNo)
	{
		return _chatAddFriend_list.Contains(playerNo);
	}

	public void RemoveChatFriendPlayer(ulong playerNo)
	{
		_chatAddFriend_list.Remove(playerNo);
	}
}
