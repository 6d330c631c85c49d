/*
 * Holds the player's options and stores them through fcGameConfig key-value storage.
 * fcUIM_Option_Info carries the option values with their defaults. fcUserConfig owns one instance
 * of it, fills it in LoadOption, writes it back in SaveOption, and applies the graphics, frame
 * rate and sound settings to Unity. Per-player settings go through SetUserConfig and
 * GetUserConfig, which prefix each key with the current player number and skip storage when no
 * player info is loaded. Some methods call fcGameConfig.Save themselves, and others leave that to
 * a later call.
 */
using System;
using UnityEngine;

// 각종 유저 설정 값 관리하는 class
public class fcUIM_Option_Info
{
    /// <summary>
    /// Every alarm check starts on; Reset reads its defaults from a fresh instance, so this
    /// constructor defines them.
    /// </summary>
    public fcUIM_Option_Info()
    {
        for (int i = 0; i < _alarm_check.Length; i++)
        {
            _alarm_check[i] = true;
        }
    }

    public float _bgmSoundVolume = 0.7f;		// 배경음악 볼륨
    public float _effectSoundVolume = 0.7f;		// 효과음 볼륨
    public bool _isBGMSoundMute;
    public bool _isEffectSoundMute;
    public bool _isSkillUI_LeftHand;

    public bool _use_action_camera = true;		// 화면 돌려 보기
    public bool _is_shake_camera = true;		// 화면 흔들림 사용
    public bool _use_damageText = true;			// 대미지 텍스트 출력
    public bool _use_bossCutscene = true;		// 보스 등장 컷씬 보여주기
    /// <summary>
    /// SetFrameRate passes this straight to Application.targetFrameRate.
    /// </summary>
    public int _target_fps = 60;

    /// <summary>
    /// Index i pairs with fcGameManager.Alarm value i in LoadAlarmCheck and SaveAlarmCheck, so the
    /// length sets how many alarms are stored.
    /// </summary>
    public bool[] _alarm_check = new bool[5];

    // 지정된 화면 중 width가 높은 쪽의 길이를 반환
    public int _ScreenMaxHeight
    {
		get
		{
        	// Vertical orientation returns the current resolution's height and otherwise its
        	// width, so a landscape 1920x1080 gives 1920.
        	return (fcUIUtil.IsScreenOrientationVertical()) ? (Screen.currentResolution.height) : (Screen.currentResolution.width);
		}
    }

    // Set option's default values
    public void Reset()
    {
        // Copying from a new instance keeps Reset in step with the field initializers and the
        // constructor without repeating the values.
        fcUIM_Option_Info defaults = new fcUIM_Option_Info();
        _bgmSoundVolume = defaults._bgmSoundVolume;
        _effectSoundVolume = defaults._effectSoundVolume;
        _isBGMSoundMute = defaults._isBGMSoundMute;
        _isEffectSoundMute = defaults._isEffectSoundMute;
		_isSkillUI_LeftHand = defaults._isSkillUI_LeftHand;
		_use_action_camera = defaults._use_action_camera;
		_is_shake_camera = defaults._is_shake_camera;
		_use_damageText = defaults._use_damageText;
		_use_bossCutscene = defaults._use_bossCutscene;
		_target_fps = defaults._target_fps;

		for( int i = 0; i < _alarm_check.Length; i ++ )
		{
			_alarm_check[i] = defaults._alarm_check[i];
		}
    }
}

public class fcUserConfig : fcSingleton<fcUserConfig>
{
    public fcUIM_Option_Info _optionInfo = new fcUIM_Option_Info();

    public eLOGIN_TYPE p_last_login;
    public string      p_last_login_id = string.Empty;

    private Resolution _resolution_portrait = new Resolution();
    private Resolution _resolution_landscpe = new Resolution();

    public bool _isEnableAutoBattle = true;
    public int _graphicQualityLevel = 1;

	/// <summary>
	/// Key names in fcGameConfig storage; renaming one stops existing stored values from being
	/// found.
	/// </summary>
	public const string LAST_LOGIN_TYPE        = "LAST_LOGIN_TYPE";
	public const string LAST_LOGIN_ID		 = "LAST_LOGIN_ID";
    public const string BATTLE_SKILL_CAST_ZOONIN                = "BATTLE_SKILL_CAST_ZOONIN";
	public const string BATTLE_SKILLUI_SORT_LEFTHAND            = "BATTLE_SKILLUI_SORT_LEFTHAND";
    public const string BATTLE_USE_ACTION_CAMERA                = "BATTLE_USE_ACTION_CAMERA";		// 화면 돌려 보기
	public const string BATTLE_IS_SHAKE_CAMERA                  = "BATTLE_IS_SHAKE_CAMERA";			// 화면 흔들림 사용
	public const string BATTLE_DAMAGE_TEXT                    	= "BATTLE_DAMAGE_TEXT";				// 대미지 텍스트 출력
	public const string BATTLE_BOSS_CUTSCENE                   = "BATTLE_BOSS_CUTSCENE";			// 보스 등장 컷씬 보여주기
    public const string BGM_VOLUME				                = "BGM_Volume";
    public const string EFFECT_VOLUME			                = "EFFECT_Volume";
    public const string BGM_MUTE					                = "BGM_Mute";
    public const string EFFECT_MUTE				                = "EFFECT_Mute";
    public const string GRAPHIC_QUALITY_LEVEL	                = "GRAPHIC_QUALITY_LEVEL";
    public const string GRAPHIC_ANTIALIASING                    = "GRPAHIC_ANTIALIASING";
    public const string TAGET_FRAME_RATE = "TAGET_FRAME_RATE";
    public const string SELECT_LANGUAGE                         = "SELECT_LANGUAGE";
    public const string SELECT_VOICE							= "SELECT_VOICE";
    public const string LAST_CHANNEL_NUMBER                     = "LAST_CHANNEL";
    public const string AUTO_PLAY	                = "AUTO_PLAY";
    public const string AUTO_REPEAT_KEY					        = "AutoRepeat";
    public const string AUTO_REPEAT_COUNT				        = "AutoRepeatCount";
    public const string AUTO_REPEAT_STOP_FAIL               	= "AutoRepeatStopFail";
    public const string LAST_PLAY_MISSION_STAGE_KEY             = "LAST_PLAY_MISSION_STAGE_KEY";
    public const string NEW_HERO_KEY                            = "NEW_HERO";
    public const string NEW_EQUIP_KEY                             = "NEW_EQUIP";

	public const string POWER_SAVING_PLAY = "POWER_SAVING_PLAY";

	public const string NOTSHOW_TODAY_END_TIME = "NOTSHOW_TODAY_END_TIME";
	public const string NOTSHOW_TODAY_LIST    = "NOTSHOW_TODAY_LIST";
    public const string SHOW_ATTENDANCE = "SHOW_ATTENDANCE";

    public const string LAST_PLAY_ADVENTURE_INDEX = "LAST_PLAY_ADVENTURE_INDEX";
    public const string CHAT_WINDOW_ALPHA = "CHAT_WINDOW_ALPHA";
    public bool _showBattleSimpleChat = true;
    public const string VISIT_OPTION = "VISIT_OPTION";

    /// <summary>
    /// Stage type names are appended to this prefix, for example BATTLE_SPEED_Normal.
    /// </summary>
    public const string BATTLE_SPEED_           = "BATTLE_SPEED_";
	public const string USER_CAM_ZOOM           = "USER_CAM_ZOOM";
    /// <summary>
    /// One speed per StageType, indexed by its integer value, so StageType.Count sets the length.
    /// </summary>
    private byte[] _battleSpeed_type_contents = new byte[(int)StageType.Count];

    public float _user_cam_zoom = 8.400001f;

    private int _lastPlayMissionStageKey = 0;
    public int lastPlayMissionStageKey
    {
        get { return _lastPlayMissionStageKey; }
        set { _lastPlayMissionStageKey = value; }
    }

    private int _graphicAntialiasing = 0;
    public int graphicAntialiasing
    {
        get { return _graphicAntialiasing; }
        set { _graphicAntialiasing = value; }
    }

    private float _chatwindow_alpha = 1.0f;
    public float p_Chatwindow_alpha
    {
        get { return _chatwindow_alpha; }
    }

    /// <summary>
    /// Sets the value without calling fcGameConfig.Save.
    /// </summary>
    public void Save_ChatWindow_Alpha( float value )
    {
        _chatwindow_alpha = value;
        fcGameConfig.Set(CHAT_WINDOW_ALPHA, _chatwindow_alpha);
    }

	public void SaveUserCamZoom()
	{
		fcGameConfig.Set(USER_CAM_ZOOM, _user_cam_zoom);
		fcGameConfig.Save();
	}

    /// <summary>
    /// Date.Ticks of the local day that the not-show flags were written for; the flags count only
    /// on that same day.
    /// </summary>
    private long _todayEndTime = 0;
    /// <summary>
    /// Bit set of fcE_NotShow_Today_Type values hidden for the day in _todayEndTime.
    /// </summary>
    private byte _notShow_today = 0;

    private ulong _last_channel_number = 0;
    public ulong p_last_channel_number
    {
        get { return _last_channel_number; }
    }

	/// <summary>
	/// Reads options from global keys, not player-prefixed ones, and applies frame rate and
	/// graphics quality as soon as they are read.
	/// </summary>
	public void LoadOption()
	{
       
        String strValue = string.Empty;

		fcGameConfig.Get( LAST_LOGIN_ID, ref p_last_login_id );

        if (fcGameConfig.Get(LAST_LOGIN_TYPE, ref strValue))
        {
            // Enum.Parse throws when the stored text names no eLOGIN_TYPE member.
            p_last_login = (eLOGIN_TYPE)Enum.Parse(typeof(eLOGIN_TYPE), strValue);
        }

        fcGameConfig.Get(BATTLE_SKILLUI_SORT_LEFTHAND, ref _optionInfo._isSkillUI_LeftHand);
        fcGameConfig.Get(BATTLE_USE_ACTION_CAMERA, ref _optionInfo._use_action_camera);
        fcGameConfig.Get(BATTLE_IS_SHAKE_CAMERA, ref _optionInfo._is_shake_camera);
        fcGameConfig.Get(BATTLE_DAMAGE_TEXT, ref _optionInfo._use_damageText);
        fcGameConfig.Get(BATTLE_BOSS_CUTSCENE, ref _optionInfo._use_bossCutscene);
        fcGameConfig.Get(BGM_VOLUME, ref _optionInfo._bgmSoundVolume);
        fcGameConfig.Get(EFFECT_VOLUME, ref _optionInfo._effectSoundVolume);
        fcGameConfig.Get(BGM_MUTE, ref _optionInfo._isBGMSoundMute);
        fcGameConfig.Get(EFFECT_MUTE, ref _optionInfo._isEffectSoundMute);
        fcGameConfig.Get(LAST_CHANNEL_NUMBER, ref _last_channel_number);

		fcGameConfig.Get(TAGET_FRAME_RATE, ref _optionInfo._target_fps);
        SetFrameRate(_optionInfo._target_fps);        

		LoadAlarmCheck();

        if (fcGameConfig.Get(GRAPHIC_QUALITY_LEVEL, ref _graphicQualityLevel))
        {
            // A stored level is kept only if it indexes QualitySettings.names, so 5 with three
            // names becomes 0.
            if (_graphicQualityLevel < 0 || QualitySettings.names == null || QualitySettings.names.Length <= _graphicQualityLevel)
                _graphicQualityLevel = 0;
        }
        else
        {
            //메모리가 낮은 단말기는 기본적으로 낮은 레벨 설정
            if (SystemInfo.systemMemorySize <= 1024)
                _graphicQualityLevel = 0;
        }
        // Stored values of 1 or above 2 become 0, and a missing key gives 2.
        if( fcGameConfig.Get( GRAPHIC_ANTIALIASING, ref _graphicAntialiasing ) )
        {
            if( _graphicAntialiasing > 2 || _graphicAntialiasing == 1 )
                _graphicAntialiasing = 0;
        }
        else
            _graphicAntialiasing = 2;
        
        UpdateGameQuality();
        
        // The IS_LOAD flags say whether a language or voice came from storage; each is cleared
        // first so that a failed read leaves it false.
        fcGameServiceType.IS_LOAD_LANGUAGE = false;
        if (fcGameConfig.Get( SELECT_LANGUAGE, ref strValue ))
        {
            fcGameServiceType.LANGUAGE_TYPE = (fcE_LANGUAGE_TYPE) Enum.Parse(typeof(fcE_LANGUAGE_TYPE), strValue);
            fcGameServiceType.IS_LOAD_LANGUAGE = true;
        }

        fcGameServiceType.IS_LOAD_VOICE = false;
        if (fcGameConfig.Get( SELECT_VOICE, ref strValue ))
        {
            fcGameServiceType.VOICE_TYPE = (fcE_VOICE_TYPE) Enum.Parse( typeof( fcE_VOICE_TYPE ), strValue );
            fcGameServiceType.IS_LOAD_VOICE = true;
        }
	}

    /// <summary>
    /// Per-player reads go through GetUserConfig, so with no player loaded they return false, the
    /// stage key stays 0 and AUTO_PLAY falls back to true.
    /// </summary>
    public void LoadUserConfig()
    {
        bool is_play_auto = true;
        if(!GetUserConfig(AUTO_PLAY, ref is_play_auto))
        {
            is_play_auto = true;
        }

        _lastPlayMissionStageKey = 0;
        GetUserConfig( LAST_PLAY_MISSION_STAGE_KEY, ref _lastPlayMissionStageKey );

        fcBattleManager.Instance.isAutoPlay = is_play_auto;

		// Zoom and chat alpha use global keys, not player-prefixed ones.
		fcGameConfig.Get( USER_CAM_ZOOM, ref _user_cam_zoom );

		GetUserConfig(NOTSHOW_TODAY_END_TIME, ref _todayEndTime);
		GetUserConfig(NOTSHOW_TODAY_LIST, ref _notShow_today);

        fcGameConfig.Get(CHAT_WINDOW_ALPHA, ref _chatwindow_alpha);

        // Each stage's entry is zeroed and then read from BATTLE_SPEED_ plus the stage name, the
        // key SetBattleSpeedType writes.
        for (StageType i = StageType.Normal; (int)i < (int)StageType.Count; i++)
        {
            _battleSpeed_type_contents[(int)i] = 0;
            String key = BATTLE_SPEED_ + i.ToString();
            fcGameConfig.Get(key, ref _battleSpeed_type_contents[(int)i]);
        }
    }

    private void LoadUserHeroDeckIndex(String key, StageType type)
    {
        int hero_deck_index = 0;
        GetUserConfig(key, ref hero_deck_index);
        fcPlayerInfo.Instance.SetContentUseHeroDeckIndex(type, hero_deck_index, false);
    }

	/// <summary>
	/// Keys are Check_ followed by the Alarm name for index i, the same keys SaveAlarmCheck writes.
	/// </summary>
	public void LoadAlarmCheck()
	{
		for( int i = 0; i < _optionInfo._alarm_check.Length; i ++ )
		{
			fcGameManager.Alarm type = (fcGameManager.Alarm)i;
			fcGameConfig.Get( "Check_" + type.ToString(), ref _optionInfo._alarm_check[i] );
		}
	}

	public void SaveAlarmCheck()
	{
		for( int i = 0; i < _optionInfo._alarm_check.Length; i ++ )
		{
			fcGameManager.Alarm type = (fcGameManager.Alarm)i;
			fcGameConfig.Set( "Check_" + type.ToString(), _optionInfo._alarm_check[i] );
		}
	}

	// 옵션 정보 반영
    public void SaveOption()
    {
        fcGameConfig.Set(BATTLE_SKILLUI_SORT_LEFTHAND, _optionInfo._isSkillUI_LeftHand);
        fcGameConfig.Set(BATTLE_USE_ACTION_CAMERA, _optionInfo._use_action_camera);
        fcGameConfig.Set(BATTLE_IS_SHAKE_CAMERA, _optionInfo._is_shake_camera);
        fcGameConfig.Set(BATTLE_DAMAGE_TEXT, _optionInfo._use_damageText);
        fcGameConfig.Set(BATTLE_BOSS_CUTSCENE, _optionInfo._use_bossCutscene);
        fcGameConfig.Set(BGM_VOLUME, _optionInfo._bgmSoundVolume);
        fcGameConfig.Set(EFFECT_VOLUME, _optionInfo._effectSoundVolume);
        fcGameConfig.Set(BGM_MUTE, _optionInfo._isBGMSoundMute);
        fcGameConfig.Set(EFFECT_MUTE, _optionInfo._isEffectSoundMute);
        fcGameConfig.Set(GRAPHIC_QUALITY_LEVEL, _graphicQualityLevel);
        fcGameConfig.Set(GRAPHIC_ANTIALIASING, _graphicAntialiasing);
        fcGameConfig.Set(TAGET_FRAME_RATE, _optionInfo._target_fps);
        fcGameConfig.Set(SELECT_LANGUAGE, fcGameServiceType.LANGUAGE_TYPE.ToString());
        fcGameConfig.Set(SELECT_VOICE, fcGameServiceType.VOICE_TYPE.ToString() );
        SaveAlarmCheck();
        fcGameConfig.Save();        
    }

    public void UpdateSoundOption()
    {
        fcSoundManager.Instance.SetVolume(_optionInfo._bgmSoundVolume, _optionInfo._effectSoundVolume);

        fcSoundManager.Instance.SetMuteBGM(_optionInfo._isBGMSoundMute);
        fcSoundManager.Instance.SetMuteEffect(_optionInfo._isEffectSoundMute);        
    }

    /// <summary>
    /// Both login keys are global, not per player.
    /// </summary>
    public void SaveLastLogin(eLOGIN_TYPE type)
    {
        p_last_login = type;
        fcGameConfig.Set(LAST_LOGIN_TYPE, type.ToString());
        fcGameConfig.Set(LAST_LOGIN_ID, p_last_login_id);
        fcGameConfig.Save();
    }

    /// <param name="qualityLevelIndex">0=low 1=mid 2=high</param>
    public void SetGraphicQuality( int qualityLevelIndex )
    {
        int applyQualityLevel = qualityLevelIndex;
        if( QualitySettings.names.Length <= applyQualityLevel )
            applyQualityLevel = 0;

        _graphicQualityLevel = qualityLevelIndex;
        fcGameConfig.Set(GRAPHIC_QUALITY_LEVEL, _graphicQualityLevel);
    fcGameConfig.Save();

        QualitySettings.SetQualityLevel( applyQualityLevel, true );        
        // Only applied levels 0 to 2 set shader LOD, vSync, queued frames and antialiasing; any
        // other level skips this switch.
        switch( applyQualityLevel)
        {
            case 0:		// low
                Shader.globalMaximumLOD = 100;
                QualitySettings.vSyncCount = 0;
                QualitySettings.maxQueuedFrames = 1;
                SetAnitaliasing(0);
                break;

            case 1:		// mid
                Shader.globalMaximumLOD = 200;
                QualitySettings.vSyncCount = 0;
                QualitySettings.maxQueuedFrames = 2;
                SetAnitaliasing(0);
                break;

            case 2:		// high
                Shader.globalMaximumLOD = 300;
                QualitySettings.vSyncCount = 0;
                QualitySettings.maxQueuedFrames = 2;
                SetAnitaliasing(2);
                break;
        }

        SetResolutionByQualityLevel( _graphicQualityLevel );
    }

    private void SetResoutionByAspect( int height )
    {
        Vector2 screenAspect = new Vector2( Screen.width, Screen.height );

        // The ratio is short side over long side, so the new size has the given height as its long
        // side: 1280 on a 1920x1080 screen gives round(1280 × 0.5625) = 720 by 1280.
        float screenRate = (( screenAspect.x > screenAspect.y ) ? (screenAspect.y / screenAspect.x) : ( screenAspect.x / screenAspect.y ));
        Screen.SetResolution( Mathf.RoundToInt( height * screenRate ), height, Screen.fullScreen, Screen.currentResolution.refreshRate );
    }

    private void SetResolutionByQualityLevel( int qualityLevel )
    {
        // Level 0 uses a 640 long side and levels 1 and 2 use 1280; any other level leaves the
        // resolution as it is.
        switch( qualityLevel )
        {        
            case 0: SetResoutionByAspect( 640 );    break;                        
            case 1:
            case 2: SetResoutionByAspect( 1280 );   break;
        }
    }

    public void SetAnitaliasing( int antialiasing )
    {
            QualitySettings.antiAliasing = 0;
	}

    public void SetFrameRate( int fps )
    {         
        _optionInfo._target_fps = fps;              
        Application.targetFrameRate = fps;
    }

    /// <summary>
    /// Reapplies the stored level through SetGraphicQuality, which stores and saves it again and
    /// resets the resolution.
    /// </summary>
    public void UpdateGameQuality()
    {
        SetGraphicQuality(_graphicQualityLevel);
    }

    public void SetNotShowToday(fcE_NotShow_Today_Type type, bool setOn = true)
    {
		// A stored day other than today clears all flags first, so flags never carry across days:
		// old flags 3 and setting 4 on a new day leaves 4.
		if( _todayEndTime != DateTime.Now.Date.Ticks ) _notShow_today = 0;
		_todayEndTime = DateTime.Now.Date.Ticks;
		// Casting the complement to byte clears only that type's bits: flags 6 with type 2 gives 6
		// & ~2 = 4.
		if( setOn ) _notShow_today |= (byte)type;
		else if( !setOn ) _notShow_today &= (byte)~(byte)type;

        // Stored per player through SetUserConfig but not saved here.
        SetUserConfig(NOTSHOW_TODAY_END_TIME, _todayEndTime);
        SetUserConfig(NOTSHOW_TODAY_LIST, (int)_notShow_today);
    }

    public bool GetNotShowToday(fcE_NotShow_Today_Type type)
    {
		// Flags written on an earlier day read as not set.
		if( DateTime.Now.Date.Ticks != _todayEndTime ) return false;

        return !((_notShow_today & (byte)type) == 0);
    }
	
	public void SetBattleSpeedType( StageType stageType, BATTLE_SPEED_TYPE speedType ) 
    {
        // The value is kept as a byte and written as an int under a global key, without saving.
        _battleSpeed_type_contents[(int)stageType] = (byte)speedType;

        String key = BATTLE_SPEED_ + stageType.ToString();
        fcGameConfig.Set(key, (int)_battleSpeed_type_contents[(int)stageType]);
        
	}

    public BATTLE_SPEED_TYPE GetBattleSpeedType(StageType stageType)
    {
        // There is no range check, so stageType must be below StageType.Count.
        return (BATTLE_SPEED_TYPE)_battleSpeed_type_contents[(int)stageType];
    }

    // 스테이지 종류에 따라 자동 재도전 정보를 읽어 반환
    public AutoReplayInfo GetAutoReplayInfo( StageType stage_type )
    {
        AutoReplayInfo auto_replay_info = new AutoReplayInfo();

        // Each key gets the stage name as a suffix, for example AutoRepeat_Normal, and
        // GetUserConfig then prefixes the player number.
        String sub_key = "_" + stage_type.ToString();
        
        String read_value = String.Empty;

        fcUserConfig.Instance.GetUserConfig(AUTO_REPEAT_KEY + sub_key, ref read_value);

        try
        {            
            // Enum.Parse throws when the text names no REPEATE_BATTLE_TYPE member, including when
            // nothing was read, and the catch turns that into None.
            auto_replay_info._auto_battle_type = (REPEATE_BATTLE_TYPE)Enum.Parse(typeof(REPEATE_BATTLE_TYPE), read_value);
        }
        catch (Exception)
        {
            auto_replay_info._auto_battle_type = REPEATE_BATTLE_TYPE.None;
        }

        // With no player loaded these reads return false, and the AutoReplayInfo defaults of 10
        // and true stand.
        fcUserConfig.Instance.GetUserConfig(AUTO_REPEAT_COUNT + sub_key, ref auto_replay_info._repeat_count);
        fcUserConfig.Instance.GetUserConfig(AUTO_REPEAT_STOP_FAIL + sub_key, ref auto_replay_info._is_stop_fail);

        return auto_replay_info;
    }

    
    
    // 스테이지 종류에 따라 자동 재도전 정보 저장
    public void SetAutoReplayInfo( AutoReplayInfo auto_replay_info, StageType stage_type )
    {
        // Uses the same keys GetAutoReplayInfo reads, then saves at once.
        String sub_key = "_" + stage_type.ToString();

        SetUserConfig(AUTO_REPEAT_KEY + sub_key, auto_replay_info._auto_battle_type.ToString());
        SetUserConfig(AUTO_REPEAT_COUNT + sub_key, auto_replay_info._repeat_count);
        SetUserConfig(AUTO_REPEAT_STOP_FAIL + sub_key, auto_replay_info._is_stop_fail);
        fcGameConfig.Save();
    }

    public void SetLastChannelNumber(ulong last_channel)
    {
        _last_channel_number = last_channel;
        fcGameConfig.Set(LAST_CHANNEL_NUMBER, last_channel);
        fcGameConfig.Save();
    }

    public void SetLastPlayer(UInt64 account_no, int world, UInt64 player_no)
    {
        // The key combines account and world, so account 5 in world 2 uses SelectPlayer_5_2,
        // stored globally.
        fcGameConfig.Set(String.Format("SelectPlayer_{0}_{1}", account_no.ToString(), world.ToString()), player_no);
        fcGameConfig.Save();
    }

    public UInt64 GetLastPlayer(UInt64 account_no, int world)
    {
        UInt64 player_no = 0;
        // Returns 0 when the read fails, the same as a stored player number of 0.
        if (fcGameConfig.Get(String.Format("SelectPlayer_{0}_{1}", account_no.ToString(), world.ToString()), ref player_no))
        {
            return player_no;
        }

        return 0;
    }

    public class AutoReplayInfo
    {
        public REPEATE_BATTLE_TYPE _auto_battle_type;
		/// <summary>
		/// These defaults are what GetAutoReplayInfo returns for a field whose read returns false.
		/// </summary>
		public int _repeat_count = 10;		// 총 반복 횟수
		public bool _is_stop_fail = true;	// 실패시 자동 재시작 중단 여부
    }

	void _InitializeResolution()
	{
		// 기준이 될 해상도
		float fRefWidth     = 1280f;
		float fRefHeight    = 720f;
		float fSetRatio     = 1f;
        float fRefAspect    = Mathf.Sqrt( Mathf.Pow(fRefWidth, 2) + Mathf.Pow(fRefHeight, 2));

        float fDisAspect    = Mathf.Sqrt( Mathf.Pow(Screen.currentResolution.width, 2) + Mathf.Pow( Screen.currentResolution.height, 2));

		if( fDisAspect > fRefAspect )
			fSetRatio = fRefAspect / fDisAspect;
		
		// 세로
		if( Screen.currentResolution.width < Screen.currentResolution.height )
		{
			_resolution_portrait.width      = Mathf.FloorToInt( Screen.currentResolution.width * fSetRatio );
			_resolution_portrait.height     = Mathf.FloorToInt( Screen.currentResolution.height * fSetRatio );
			_resolution_portrait.refreshRate= Screen.currentResolution.refreshRate;

			_resolution_landscpe.width      = Mathf.FloorToInt( Screen.currentResolution.height * fSetRatio );
			_resolution_landscpe.height     = Mathf.FloorToInt( Screen.currentResolution.width * fSetRatio );
			_resolution_landscpe.refreshRate= Screen.currentResolution.refreshRate;
		}
		// 가로
		else 
		{       
			_resolution_portrait.width      = Mathf.FloorToInt( Screen.currentResolution.height * fSetRatio );
			_resolution_portrait.height     = Mathf.FloorToInt( Screen.currentResolution.width * fSetRatio );
			_resolution_portrait.refreshRate= Screen.currentResolution.refreshRate;

			_resolution_landscpe.width      = Mathf.FloorToInt( Screen.currentResolution.width * fSetRatio );
			_resolution_landscpe.height     = Mathf.FloorToInt( Screen.currentResolution.height * fSetRatio );
			_resolution_landscpe.refreshRate= Screen.currentResolution.refreshRate;
		}
	}

	// 사용자 설정 저장
	public void SetUserConfig( string strName, int value, bool isImmediatlySave = false )
	{		
        // Writes only when a player is known, otherwise the value is dropped, but the
        // immediate-save flag is still honoured.
        bool is_user_key = ConvertUserKeyByConfigKey( ref strName );

        if( is_user_key )
        {
		    fcGameConfig.Set(strName, value);
        }

        CheckImmediatlySave( isImmediatlySave );
	}

	public void SetUserConfig( string strName, float value, bool isImmediatlySave = false )
	{
        bool is_user_key = ConvertUserKeyByConfigKey( ref strName );

        if (is_user_key)
        {
		    fcGameConfig.Set(strName, value);
        }

        CheckImmediatlySave(isImmediatlySave);
	}
	
	public void SetUserConfig( string strName, bool value, bool isImmediatlySave = false )
	{		
        bool is_user_key = ConvertUserKeyByConfigKey( ref strName );

        if( is_user_key )
        {
		    fcGameConfig.Set(strName, value);
        }

        CheckImmediatlySave(isImmediatlySave);
	}	
    
	public void SetUserConfig( string strName, long value, bool isImmediatlySave = false )
	{		
        bool is_user_key = ConvertUserKeyByConfigKey( ref strName );
        
        if( is_user_key )
        {
		    fcGameConfig.Set(strName, value);
        }

        CheckImmediatlySave(isImmediatlySave);
	}	

	public void SetUserConfig( string strName, uint value, bool isImmediatlySave = false )
	{		
        bool is_user_key = ConvertUserKeyByConfigKey( ref strName );
        
        if( is_user_key )
        {
		    fcGameConfig.Set(strName, value);
        }

        CheckImmediatlySave(isImmediatlySave);
	}

	public void SetUserConfig( string strName, ulong value, bool isImmediatlySave = false )
	{		
        bool is_user_key = ConvertUserKeyByConfigKey( ref strName );

        if( is_user_key )
        {
		    fcGameConfig.Set(strName, value);
        }

        CheckImmediatlySave(isImmediatlySave);
	}

    public void SetUserConfig(string strName, string value, bool isImmediatlySave = false)
    {
        bool is_user_key = ConvertUserKeyByConfigKey(ref strName);

        if (is_user_key)
        {
            fcGameConfig.Set(strName, value);
        }

        CheckImmediatlySave(isImmediatlySave);
    }

	// 사용자 설정 로드
	public bool GetUserConfig( string strName, ref int value )
	{	
        // Returns false without touching value when no player is known, so the caller's starting
        // value stands.
        bool is_user_key = ConvertUserKeyByConfigKey( ref strName );

        return is_user_key == true ? fcGameConfig.Get(strName, ref value) : false;
	}

	public bool GetUserConfig( string strName, ref float value )
	{	
        bool is_user_key = ConvertUserKeyByConfigKey( ref strName );

        return is_user_key == true ? fcGameConfig.Get(strName, ref value) : false;
	}

	public bool GetUserConfig( string strName, ref bool value )
	{	
        bool is_user_key = ConvertUserKeyByConfigKey( ref strName );

        return is_user_key == true ? fcGameConfig.Get(strName, ref value) : false;
	}		
	
	public bool GetUserConfig( string strName, ref long value )
	{	
        bool is_user_key = ConvertUserKeyByConfigKey( ref strName );

        return is_user_key == true ? fcGameConfig.Get(strName, ref value) : false;
	}

	public bool GetUserConfig( string strName, ref uint value )
	{	
        bool is_user_key = ConvertUserKeyByConfigKey( ref strName );

        return is_user_key == true ? fcGameConfig.Get(strName, ref value) : false;
	}

	public bool GetUserConfig( string strName, ref ulong value )
	{	
        bool is_user_key = ConvertUserKeyByConfigKey( ref strName );

        return is_user_key == true ? fcGameConfig.Get(strName, ref value) : false;
	}

    public bool GetUserConfig(string strName, ref string value)
    {
        bool is_user_key = ConvertUserKeyByConfigKey(ref strName);

        return is_user_key == true ? fcGameConfig.Get(strName, ref value) : false;
    }

	public bool GetUserConfig( string strName, ref byte value )
	{	
		bool is_user_key = ConvertUserKeyByConfigKey( ref strName );

		return is_user_key == true ? fcGameConfig.Get(strName, ref value) : false;
	}

    public void DeleteUserConfig( string strName )
    {
		// Deletes only the player-prefixed key, so with no player loaded nothing is removed.
		bool is_user_key = ConvertUserKeyByConfigKey( ref strName );

        if( is_user_key )
        {
		    fcGameConfig.Delete(strName);
        }
    }

    // Config의 Key는 계정+월드+캐릭터ID에 대해 개별적으로 저장되어야 하므로 
    // 사용자 설정 config의 key 문자열 변환을 수행합니다
    private bool ConvertUserKeyByConfigKey( ref String strName )
    {
        // Prefixes the player number, so player 42 with AUTO_PLAY gives 42_AUTO_PLAY; the
        // rewritten name is what the calling method then uses.
        bool is_converted = fcPlayerInfo.Instance != null && fcPlayerInfo.Instance.playerBasicInfo != null;
        if( is_converted )
        {
            strName = String.Format( "{0}_{1}", fcPlayerInfo.Instance.playerBasicInfo.player_no, strName );
        }

        return is_converted;
    }

    private static void CheckImmediatlySave( bool isImmediatlySave )
    {
        // Without the flag, the value stays unsaved until some later fcGameConfig.Save call.
        if(isImmediatlySave)
        {
            fcGameConfig.Save();
        }
    }
}
