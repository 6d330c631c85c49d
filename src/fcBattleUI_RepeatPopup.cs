/*
 * Popup that counts down three seconds after opening, then invokes the UnityAction passed to
 * _OpenUI and closes itself. Its cover button forwards clicks to the embedded repeat button. The
 * Battle_UI_RepeatActive sync signal closes the popup early once the player's repeat info reports
 * type None.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class fcBattleUI_RepeatPopup : fcUI_PopupBase
{
	[SerializeField] private Text				_repeat_notice			= null;
	[SerializeField] private fcBattleUI_RepeatButton	_repeat_button			= null;
    [SerializeField] private fcUIButton         _btn_cover              = null;
    
	UnityAction _call;

	const float _repeat_count_time =  3.0f;
	
	float _repeat_time = _repeat_count_time;
	
	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Battle_Repeat; } }
	
	#region SYNC
	protected override void _Inner_Bind()
	{
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_RepeatActive,	_RepeatActive);
	}
	protected override void _Inner_UnBind()
	{
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_RepeatActive,	_RepeatActive);
	}
	#endregion

    protected override void OnAwake()
    {
        if (_repeat_notice != null)
        {
            _repeat_notice.text = string.Empty;
        }

        if(_btn_cover != null )
        {
            if( _repeat_button != null )
            {
                _btn_cover.onClick.AddListener(_repeat_button.OnClick);
            }
        }       
	}
    protected override void _OpenUI(object param)
	{
		base._OpenUI(param);
		
		// A param that is not a UnityAction leaves _call null, so the countdown then only closes
		// the window.
		_call = param as UnityAction;

		_repeat_time = _repeat_count_time;

		_repeat_button.ActiveButton(null);
	}
	
    void Update()
	{
		// Once the countdown reaches zero Update does nothing more, so the callback fires once per
		// open.
		if( _repeat_time <= 0 )
		{
			return;
		}
		
		_repeat_time -= Time.deltaTime;
		
		if( _repeat_notice != null )
		{
			// The notice shows remaining time rounded up, e.g. 2.4 seconds left shows 3.
			int _int_time = (int)_repeat_time + 1;
			
			string _txt_repeat_notive = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Notice");
			
			_txt_repeat_notive = _txt_repeat_notive.Replace("{Time}", _int_time.ToString());
			
			_repeat_notice.text = _txt_repeat_notive;
		}

		if( _repeat_time <= 0 )
		{
			if( _call != null )
			{
				_call();
			}
			
			_CloseWindow();
		}
	}
	
	void _RepeatActive(fcSyncSendInfo_Basic send_info)
	{
		if( fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info != null && fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info._repeat_battle_type == (int)REPEATE_BATTLE_TYPE.None )
		{
			// 정지 패킷이 도착하면 창 닫자.
			_CloseWindow();
		}
	}
}
