/*
 * Runs game messages frame by frame. AddMessage tries a message at once when it can, and Update
 * runs the queued ones. Messages that still carry on are parked in a save list, which becomes the
 * next frame's queue. Battle messages that arrive while a battle loads are held apart until
 * AddLoadingMessage feeds them back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class fcGameMessageManager : fcSingleton<fcGameMessageManager>
{
    public bool p_is_battle_loading
    {
        get { return _is_battle_loading; }
        set { _is_battle_loading = value; }
    }

    private bool _is_message_loop = false;
    private bool _is_battle_loading = false;

    private List<fcGameMessage> _message_list = new List<fcGameMessage>();
    private List<fcGameMessage> _save_message_list = new List<fcGameMessage>();
    private List<fcGameMessage> _loading_message_list = new List<fcGameMessage>();

    public void Update()
    {
        if (_message_list.Count > 0)
        {
            // While this flag is set, AddMessage queues rather than running, so nothing runs
            // outside this loop.
            _is_message_loop = true;

            for (int i = 0; i < _message_list.Count; ++i)
            {
                fcGameMessage gm = _message_list[i];

                if( _is_battle_loading && gm.p_is_battle_message)
                {
                    _loading_message_list.Add( gm );
                    continue;
                }

                bool is_carry_on = true;
                // A message still within its delay skips Update and keeps is_carry_on true, so it
                // is carried to the next frame.
                if (gm.UpdateDelayTime())
                {
                    try
                    {
                        is_carry_on = gm.Update();                        
                    }
                    catch (Exception)
                    {
                        // An exception counts as finished, so the message still goes to the binder
                        // and is dropped.
                        is_carry_on = false;
                    }                    
                }

                if (is_carry_on == false)
                {
                    gm.SendToBinder();
                }
                
                if (is_carry_on == true)
                {
                    _AddNextMessage(gm);
                }
            }

            _message_list.Clear();
            _is_message_loop = false;
        }


        // Moving saved messages in after the loop makes anything added or re-queued this frame run
        // on the next Update.
        for (int i = 0; i < _save_message_list.Count; ++i)
        {
            _message_list.Add(_save_message_list[i]);
        }

        _save_message_list.Clear();
    }

    public void Clear()
    {
        _message_list.Clear();

        _save_message_list.Clear();
        _loading_message_list.Clear();

        _is_message_loop = false;
    }

    public void AddMessage(fcGameMessage gm)
    {
        if( _is_battle_loading && gm.p_is_battle_message )
        {
            _loading_message_list.Add( gm );            
            return;
        }

        if (_is_message_loop == false && gm.IsDelayRun() == false)
        {
            try
            {
                // Success with a new delay set inside Update queues the message again, and success
                // without one ends it here.
                if (gm.Update() == true)            // 성공시
                {
                    if (gm.IsDelayRun() == false)   // 반복 체크
                    {
                        return;                     // 처리 끝
                    }
                }
                else
                {
                    fcUI_WaitingMessageManager.instance.Close( gm.p_PacketType );
                    gm.SendToBinder();              // 실패시
                    return;
                }
            }
            catch( Exception )
            {
                // On this path an exception drops the message without notifying the binder.
                return;
            }
        }
        
        _AddNextMessage(gm);
    }
    
    private void _AddNextMessage(fcGameMessage gm)
    {
        _save_message_list.Add(gm);
    }

    public void AddLoadingMessage()
    {
        // Call this only after p_is_battle_loading is cleared. While it is still set, AddMessage
        // appends each battle message back onto this same list.
        for(int i=0; i<_loading_message_list.Count;i++)
        {
            AddMessage(_loading_message_list[i]);
        }
        _loading_message_list.Clear();
    }
}
