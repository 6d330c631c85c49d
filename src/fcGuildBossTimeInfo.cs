/*
 * Tracks whether the guild boss event is running, using start and finish times taken from
 * fcGuildManager. RemainTimeUpdate refreshes those times and the state. The p_Remain properties
 * measure from DateTime.Now on each read and go negative once a time has passed.
 */
using System;

public class fcGuildBossTimeInfo {
	//! 보스 상태.
	fcE_GuildBoss_State _state = fcE_GuildBoss_State.Start;

	//! 종료 시각.
	DateTime _remain_time_to_end = DateTime.Now;

	//! 시작 시각.
	DateTime _remain_time_to_start = DateTime.Now;

	//! 정산 종료 시각.
	DateTime _remain_time_to_calculateing = DateTime.Now;

	public fcE_GuildBoss_State p_State { get { return _state; } }

	public TimeSpan p_Remain_time_to_end { get { return _remain_time_to_end - DateTime.Now; } }

	public TimeSpan p_Remain_time_to_start { get { return _remain_time_to_start - DateTime.Now; } }

	public TimeSpan p_Remain_time_to_calculate_end { get { return _remain_time_to_calculateing - DateTime.Now; } }

	/// <summary>
	/// 남은 시간 갱신. 상태가 바뀌면 true.
	/// </summary>
	public bool RemainTimeUpdate() {
		_remain_time_to_end = fcSingleton<fcGuildManager>.Instance.p_Finish_notorious_time;
		_remain_time_to_start = fcSingleton<fcGuildManager>.Instance.p_Start_notorious_time;

		double secondsToEnd = ( _remain_time_to_end - DateTime.Now ).TotalSeconds;
		double secondsToStart = ( _remain_time_to_start - DateTime.Now ).TotalSeconds;
		// Running means the start has been reached and the finish has not. A start 10 s ago with
		// the finish in 60 s gives Start, while a finish 5 s ago gives End. Because _state begins
		// as Start, a first call outside the window returns true.
		bool isRunning = secondsToStart <= 0d && secondsToEnd > 0d;

		fcE_GuildBoss_State prevState = _state;
		if ( isRunning ) {
			_state = fcE_GuildBoss_State.Start;
		}
		else {
			_state = fcE_GuildBoss_State.End;
		}

		return prevState != _state;
	}
}
