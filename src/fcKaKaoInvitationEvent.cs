/*
 * Copies one Kakao invitation event from the SDK into read-only fields, so the record cannot
 * change after construction. It also keeps DateTime versions of the start and finish values.
 */
using System;
using Kakaogame.SDK.Kakao;

public class fcKaKaoInvitationEvent
{
    public readonly int _eventId;
    public readonly long _startTime;
    public readonly long _finishTime;
    public readonly bool _isEventCardEnabled;
    public readonly int _maxHostRewardCount;
    public readonly int _totalJoinerCount;
    public readonly string _hostRewardCode = string.Empty;
    public readonly string _invitationUrl = string.Empty;
    public readonly string _joinRewardCode = string.Empty;
    public readonly System.DateTime _startTimeDate = System.DateTime.Now;
    public readonly System.DateTime _finishTimeDate = System.DateTime.Now;

    public fcKaKaoInvitationEvent( KGKakaoInvitationEvent invitationevent )
    {
        _eventId = invitationevent.eventId;
        _finishTime = invitationevent.finishTime;
        _hostRewardCode = invitationevent.hostRewardCode;
        _invitationUrl = invitationevent.invitationUrl;
        _isEventCardEnabled = invitationevent.isEventCardEnabled;
        _joinRewardCode = invitationevent.joinRewardCode;
        _maxHostRewardCount = invitationevent.maxHostRewardCount;
        _startTime = invitationevent.startTime;
        _totalJoinerCount = invitationevent.totalJoinerCount;
        // The raw values are read as DateTime ticks (100-nanosecond units from 0001-01-01). A
        // value outside the DateTime tick range makes this constructor throw
        // ArgumentOutOfRangeException.
        _startTimeDate = new System.DateTime( _startTime );
        _finishTimeDate = new System.DateTime( _finishTime );
    }

    public void PrintInfo()
    {
    }
}
