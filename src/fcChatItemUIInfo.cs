/*
 * Holds the name and player number of one chat line's sender, so that the chat item menus can be
 * opened for that sender. SetData overwrites both values, and Reset returns them to empty and
 * zero.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class fcChatItemUIInfo
{
    private ulong _sender_player_No;
    private string _sender_name = string.Empty;

    public string p_Sender_name
    {
        get
        {
            return this._sender_name;
        }
    }

    public ulong Sender_player_No
    {
        get
        {
            return this._sender_player_No;
        }
    }

    public void SetData(string name, ulong playerNo)
    {
        this._sender_name = name;
        this._sender_player_No = playerNo;
    }

    /// <summary>
    /// A player number of zero marks "no sender": fcChatMessageInfo then keeps the line from
    /// opening any menu.
    /// </summary>
    public void Reset()
    {
        this._sender_name = string.Empty;
        this._sender_player_No = 0UL;
    }
}
