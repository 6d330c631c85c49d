using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Reflection;
using UnityEngine.Audio;

public class fcSoundManager : fcSingleton<fcSoundManager>
{
    //---------------------------------------------------------------------
    // Private Class
    //---------------------------------------------------------------------

    public class fcSoundListInfo
    {
        public readonly int _numCount = 0;
        public readonly fcE_SOUND_MIXER_GROUP _mixerGroup = fcE_SOUND_MIXER_GROUP.None;
        //! 사운드 타입
        public readonly fcE_SOUND_TYPE _sound_type = fcE_SOUND_TYPE.Count;
        //! 파일명
        public readonly string _fileName = string.Empty;
        //! 로드 씬
        public readonly fcE_GAME_SCENE_TYPE _loadScene = fcE_GAME_SCENE_TYPE.Count;

        public fcSoundListInfo(fcE_SOUND_TYPE type, string fileName, fcE_GAME_SCENE_TYPE scenetype, int numCount, fcE_SOUND_MIXER_GROUP mixerGroup)
        {
            _sound_type = type;
            _fileName = fileName;
            _loadScene = scenetype;
            _numCount = numCount;
            _mixerGroup = mixerGroup;
        }
    }

    public class fcSoundInfo
    {
        //! 재생되는 audioSource
        public AudioSource m_BGSound;
        //! 사운드명
        public string m_strName = string.Empty;
        //! Fade in, out에 소요되는 시간
        public float time = 0f;
        //! True : Fade In, False : Fade out
        public bool fade_in = true;
        //! 재생 시간이 끝난 후 다시 재생 될때까지 시간
        public float _loop_interval = 0.0f;
        //! 다음 재생 될떄 까지 남은 시간
        public float _interval_time = 0.0f;

        public bool _other_low = false;

        private float _originVolume;
        private bool _currentLowVolume = false;


        public fcSoundInfo(string strName, AudioSource audio)
        {
            m_strName = strName;
            m_BGSound = audio;
            _originVolume = audio.volume;
        }

        public void SetNoLowVolumeObject(GameObject sourceObj)
        {
            if (m_BGSound != null)
            {
                if( sourceObj == m_BGSound.gameObject)
                    _other_low = true;
            }

        }

        public void SetLowVolume()
        {
            if (m_BGSound && !_currentLowVolume && !_other_low)
            {
                _currentLowVolume = true;
                _originVolume = m_BGSound.volume;
            }
            if( m_BGSound && !_other_low)
                m_BGSound.volume = _originVolume * 0.2f;
        }

        public void ResetLowVolume()
        {
            if (m_BGSound && _currentLowVolume && !_other_low)
            {
                _currentLowVolume = false;
                m_BGSound.volume = _originVolume;
            }
        }

        public void ResetLowVolumeForce()
        {
            if (m_BGSound != null)
            {
                m_BGSound.volume = _originVolume;
            }
        }
    }


    /// <summary>
    /// 동시에 실행되는 것을 방지하기 위해서 딜레이
    /// </summary>
    private class fcDelayedPlaySoundInfo
    {
        public AudioClip clip;
        public bool effect_sound;
        public float time;
        public fcE_SOUND_MIXER_GROUP _mixerGroup = fcE_SOUND_MIXER_GROUP.None;
        public GameObject sourcer = null;
    }

    //---------------------------------------------------------------------
    private float _lowVolume_time = 0f;
    private List<fcSoundInfo> _SoundList = new List<fcSoundInfo>();

    private List<fcSoundInfo> _SoundList_delete = new List<fcSoundInfo>();

    private List<fcDelayedPlaySoundInfo> _delayed_sound_info = new List<fcDelayedPlaySoundInfo>();

    private List<fcSoundInfo> _oneShotSound = new List<fcSoundInfo>();

    private List<fcSoundInfo> _oneShot3DSound = new List<fcSoundInfo>();

    private List<fcSoundInfo> _noLowVolumes = new List<fcSoundInfo>();

    private AudioMixer _mixer;

    Dictionary<fcE_SOUND_MIXER_GROUP, AudioMixerGroup> _mixer_group_list = new Dictionary<fcE_SOUND_MIXER_GROUP, AudioMixerGroup>();

    GameObject _listener = null;

    private float _bgmVolume = 1f;

    private float _effectVolume= 1f;

    private bool _isBgmMute = false;

    private bool _isEffectMute = false;

    private fcSoundListInfo[] _soundLoadListInfo = new fcSoundListInfo[100];

    public float bgmVolume { get { return _bgmVolume; } }
    public float effectVolume { get { return _effectVolume; } }
    public bool isBgmMute { get { return _isBgmMute; } }
    public bool isEFfectMute { get { return _isEffectMute; } }

    public void SetParentSoundObject( Transform parant )
    {
        if (fcGlobalObject.p_GlobalObject != null)
        {
            fcGlobalObject.p_GlobalObject.p_Camera_chase_soundObject.transform.SetParent(parant,false);
        }

    }

    public void RetrunSoundObject()
    {
        if (fcGlobalObject.p_GlobalObject != null)
        {
            fcGlobalObject.p_GlobalObject.p_Camera_chase_soundObject.transform.SetParent(fcGlobalObject.p_GlobalObject.gameObject.transform,false);
        }
    }

    public void ChangeScene(fcE_GAME_SCENE_TYPE type)
    {
        RemoveAll();

        AudioListener[] delete_objs = UnityEngine.Object.FindObjectsOfType<AudioListener>();
        for (int i = 0; i < delete_objs.Length; ++i)
        {
            if (delete_objs[i].gameObject.name == fcGlobalObject.SOUND_OBEJCT_TAG)
                continue;

            UnityEngine.Object.Destroy(delete_objs[i]);
        }

        if( Camera.main != null)
        {
            SetParentSoundObject(Camera.main.transform);
        }
        
        if( fcTutorialManager.Instance.CheckPregame() != 0 )
        {
            RetrunSoundObject();
        }

        switch (type)
        {
            case fcE_GAME_SCENE_TYPE.LoginScene:
                break;
            case fcE_GAME_SCENE_TYPE.MainScene:
                break;
            case fcE_GAME_SCENE_TYPE.BattleScene:
                break;
        }
    }

    GameObject GetListener()
    {
        // 최초의 listener 얻기
        if (fcGlobalObject.p_GlobalObject != null)
        {

            _listener = fcGlobalObject.p_GlobalObject.p_Camera_chase_soundObject;
        }

        return _listener;
    }

    void _LowSoundCheck(fcSoundInfo info)
    {
        if (_lowVolume_time > 0f)
        {
            info.SetLowVolume();
        }
        else
        {
            info.ResetLowVolume();
        }
    }

    void _NoLowVolumeCheck()
    {
        if (_noLowVolumes.Count <= 0)
            return;

        List<fcSoundInfo> delelist = new List<fcSoundInfo>();
        for(int i =0; i < _noLowVolumes.Count; ++i )
        {
            fcSoundInfo info = _noLowVolumes[i];
            if (info.m_BGSound != null)
            {
                if (_noLowVolumes[i].m_BGSound.isPlaying)
                    continue;
            }
            delelist.Add(info);
        }

        foreach( fcSoundInfo info in delelist )
        {
            if( info.m_BGSound != null)
                GameObject.Destroy(info.m_BGSound);

            _noLowVolumes.Remove(info);
        }

        delelist.Clear();
    }

    void _OneshotSoundCheck( ref List<fcSoundInfo> soundList )
    {
        if( soundList.Count > 0 )
        {
            List<fcSoundInfo> delelist = new List<fcSoundInfo>();
            for(int listindex = 0; listindex < soundList.Count; listindex++)
            {
                fcSoundInfo info = soundList[listindex];

                if(info.m_BGSound != null )
                {
                    _LowSoundCheck(info);
                    if ( soundList[listindex].m_BGSound.isPlaying ) // 사운드 재생중이면 넘김
                        continue;

                    info.ResetLowVolumeForce();
                }
                delelist.Add(info);
            }
            
            foreach (fcSoundInfo info in delelist)
            {
                soundList.Remove(info);
            }

            delelist.Clear();
        }
    }

    AudioMixerGroup GetMixGroup(fcE_SOUND_MIXER_GROUP group)
    {
        if (group == fcE_SOUND_MIXER_GROUP.None || group == fcE_SOUND_MIXER_GROUP.Count)
        {
            return null;
        }

        if( fcGameServiceType.VOICE_TYPE != fcE_VOICE_TYPE.KOR )
        {
            System.Type mixerGroupType = typeof(fcE_SOUND_MIXER_GROUP);
            MemberInfo[] memInfo = mixerGroupType.GetMember(group.ToString());
            if( memInfo.Length > 0 )
            {
                object[] newAttributes = memInfo[0].GetCustomAttributes(typeof(fcAttrMixerTypeAttribute), false);
                if (newAttributes.Length > 0)
                {
                    fcAttrMixerTypeAttribute att = (fcAttrMixerTypeAttribute)newAttributes[0];
                    if(att._voice_type != fcGameServiceType.VOICE_TYPE )
                    {
                        string strname = group.ToString();
                        strname = strname.Replace("_" + att._voice_type.ToString(), string.Empty);
                        strname = strname + "_" + fcGameServiceType.VOICE_TYPE.ToString();

                        try
                        {
                            group = (fcE_SOUND_MIXER_GROUP)System.Enum.Parse(typeof(fcE_SOUND_MIXER_GROUP), strname);
                        }
                        catch (Exception nullexep)
                        {
#if UNITY_EDITOR
                            Debug.LogError("DateTime now: " + System.DateTime.Now.ToString("HH:mm:ss.fffff") );

                            Debug.LogError("GetMixGroup Exception nullexep : " + nullexep);
#endif
                        }

                    }
                }
            }
        }

        AudioMixerGroup find_group = null;
        _mixer_group_list.TryGetValue(group, out find_group);
        return find_group;
    }

    void _SetMixGroup(AudioSource source, fcE_SOUND_MIXER_GROUP group)
    {
        if (source != null)
        {
            source.outputAudioMixerGroup = GetMixGroup(group);
        }
    }

    public void Update()
    {
        if (_listener == null)
        {
            GetListener();
            return;
        }
        _lowVolume_time = Mathf.Max(0f, _lowVolume_time - Time.deltaTime);

        // Sound Information Update
        for(int i =0; i < _SoundList.Count; ++i)
        {
            fcSoundInfo info = _SoundList[i];
            if (info == null)
                continue;

            if (info.time > 0f)
            {
                if (info.m_BGSound != null)
                {
                    float fadeTime = (1f / info.time) * Time.deltaTime;

                    if (info.fade_in)
                    {
                        if (false == _isBgmMute)
                        {
                            info.m_BGSound.volume += fadeTime;
                            if (info.m_BGSound.volume >= _bgmVolume)
                            {
                                info.time = 0f;
                                info.m_BGSound.volume = _bgmVolume;
                            }
                        }
                    }
                    // Fade Out
                    else
                    {
                        if (false == _isBgmMute)
                        {
                            info.m_BGSound.volume -= fadeTime;
                            if (info.m_BGSound.volume <= 0f)
                            {
                                _SoundList_delete.Add(info);
                            }
                        }
                        else
                        {
                            _SoundList_delete.Add(info);
                        }
                    }
                }
                else
                {
                    _SoundList_delete.Add(info);
                }
            }

            if (info.m_BGSound != null && info._loop_interval > 0.0f && info.m_BGSound.isPlaying == false)
            {
                info._interval_time -= Time.deltaTime;
                if (info._interval_time < 0.0f)
                {
                    info.m_BGSound.Play();
                    info._interval_time = info._loop_interval;
                }
            }

            _LowSoundCheck(info);
        }

        // 지워줘야 할 사운드 처리
        if (_SoundList_delete.Count > 0)
        {
            for(int i =0; i < _SoundList_delete.Count; ++i )
            {
                fcSoundInfo info = _SoundList_delete[i];
                if (info == null)
                    continue;

                if (info.m_BGSound != null)
                    UnityEngine.Object.Destroy(info.m_BGSound);

                _SoundList.Remove(info);

            }

            _SoundList_delete.Clear();
        }

        // sound 플레이 딜레이 처리
        for(int i =0; i < _delayed_sound_info.Count; ++i)
        {
            fcDelayedPlaySoundInfo info = _delayed_sound_info[i];
            if (info.sourcer == null)
                PlaySound(info.clip, info.effect_sound, info.time, false, info._mixerGroup);
            else
            {
                PlaySound3D(info.sourcer, info.clip, info._mixerGroup);
            }
        }
        if (_delayed_sound_info.Count > 0)
            _delayed_sound_info.Clear();

        // oneshot Sound
        _OneshotSoundCheck(ref _oneShotSound);
        _OneshotSoundCheck(ref _oneShot3DSound);
        _NoLowVolumeCheck();
        _MainPlayDelayCheck();
    }

    private AudioSource GetAudioSource(GameObject sourcer)
    {
        if (sourcer == null)
            return null;

        AudioSource[] soundSource = sourcer.GetComponents<AudioSource>();
        if(soundSource != null)
        {
            for( int i = 0; i < soundSource.Length; ++i  )
            {
                AudioSource find_source = soundSource[i];
                if( find_source.clip == null )
                {
                    return find_source;
                }
            }
            return sourcer.AddComponent<AudioSource>();
        }
        else
            return sourcer.AddComponent<AudioSource>();

    }

    public AudioClip LoadSound(string strSound)
    {
        string extension_dropString = string.Format("{0}.ogg", Path.GetFileNameWithoutExtension(strSound));
        return fcResourceManager.Load<AudioClip>(extension_dropString, fcE_Preload_Type.None);
    }

    private const string MainSound = "BGM_Lobby";
    float _MainPlayDelayTick = 0.0f;
    bool _MainPlaydelayPlay = false;

    public void PlayMainSound(bool delayPlay = false)
    {
        if(delayPlay)
        {
            _MainPlayDelayTick = 2.0f;
            _MainPlaydelayPlay = true;
            return;
        }
        else if (IsPlayingSound(MainSound) == false)
        {
            PlaySound(MainSound, false, fcE_SOUND_MIXER_GROUP.BGM, 1.0f);
        }
    }

    
    private void _MainPlayDelayCheck()
    {
        if(_MainPlayDelayTick > 0.0f)
        {
            _MainPlayDelayTick -= Time.deltaTime;
            return;
        }

        if(_MainPlaydelayPlay)
        {
            _MainPlayDelayTick = -1.0f;
            _MainPlaydelayPlay = false;
            PlayMainSound();
        }
    }

    public void StopMainSound()
    {
        if (IsPlayingSound(MainSound))
        {
            RemoveSound(MainSound);
        }
    }

    /// <summary>
    /// PlaySound by fcE_SOUND_TYPE
    /// </summary>
    /// <param name="soundType">fcE_SOUND_TYPE</param>
    /// <param name="bEffectSound">Is effect sound?</param>
    /// <param name="time">fade in, out time</param>
    /// <returns>SoundInfo</returns>
    public fcSoundInfo PlaySound(fcE_SOUND_TYPE soundType, bool bEffectSound, float time = 1f, bool noLowVolume = false)
    {
        if (false == System.Enum.IsDefined(typeof(fcE_SOUND_TYPE), soundType))
        {
            return null;
        }

        fcSoundListInfo _info = _soundLoadListInfo[(int)soundType];
        if (_info == null) { return null; }

        string fileName = _info._fileName;
        if( string.IsNullOrEmpty(fileName) ) { return null; }

        if (_info._numCount != 0)
        {
            //fcE_SOUND_TYPE = 파일명 + 숫자 형태일 경우 랜덤
            int rnd = UnityEngine.Random.Range(1, _info._numCount + 1);
            fileName = string.Format("{0}{1}", _info._fileName, rnd);
        }
        AudioClip loadClip = LoadSound(fileName);
        return PlaySound(loadClip, bEffectSound, time, noLowVolume, _info._mixerGroup);
    }

    /// <summary>
    /// strSound라는 이름의 사운드를 재생시킵니다. <br />
    /// </summary>
    /// <param name="strSound"></param>
    /// <param name="bEffect">this sound effect?</param>
    /// <param name="time"></param>
    public fcSoundInfo PlaySound(string strSound, bool bEffectSound, fcE_SOUND_MIXER_GROUP mixGroup, float time = 1.0f, bool noLowVolume = false)
    {
        if (string.IsNullOrEmpty(strSound))
            return null;

        AudioClip sound = LoadSound(strSound);
        return PlaySound(sound, bEffectSound, time, noLowVolume, mixGroup);
    }

    public fcSoundInfo PlaySoundCharacterCritivalMent(GameObject source, string strSound, fcE_SOUND_MIXER_GROUP mixGroup = fcE_SOUND_MIXER_GROUP.None)
    {
        if (string.IsNullOrEmpty(strSound))
            return null;

        AudioClip sound = LoadSound(strSound);
        if (sound == null)
            return null;

        // 애니매이션 사운드(this sound effect)
        fcSoundInfo info = PlaySound(sound, true, 1f, true, mixGroup);
        if( info != null)
        {
            _SoundList.ForEach(x => {
                x.SetNoLowVolumeObject(source);
                x.SetLowVolume();
            });

            _oneShotSound.ForEach(x => {
                x.SetNoLowVolumeObject(source);
                x.SetLowVolume();
            });

            _oneShot3DSound.ForEach(x => {
                x.SetNoLowVolumeObject(source);
                x.SetLowVolume();
            });

            _lowVolume_time = sound.length;
        }
        return info;
    }

    public void LowVolumeReset()
    {
        _lowVolume_time = 0;
        _SoundList.ForEach(x => {
            x.ResetLowVolumeForce();
        });

        _oneShotSound.ForEach(x => {
            x.ResetLowVolumeForce();
        });

        _oneShot3DSound.ForEach(x => {
            x.ResetLowVolumeForce();
        });
    }

    public fcSoundInfo PlaySound(AudioClip clip, bool bEffectSound = false, float time = 1f,
        bool noLowVolume = false, fcE_SOUND_MIXER_GROUP mixgroup = fcE_SOUND_MIXER_GROUP.None, float loop_interval = 0.0f)
    {
        if (clip == null)
            return null;

        _listener = GetListener();

        if (_listener == null)
        {
            fcDelayedPlaySoundInfo delayed_info = new fcDelayedPlaySoundInfo();
            delayed_info.clip = clip;
            delayed_info.time = time;
            delayed_info.effect_sound = bEffectSound;
            delayed_info._mixerGroup = mixgroup;
            _delayed_sound_info.Add(delayed_info);
            return null;
        }

        float globalVolume = bEffectSound ? _effectVolume : _bgmVolume;

        if ( (bEffectSound && _isEffectMute) || (!bEffectSound && _isBgmMute) )
        {
            globalVolume = 0;
        }
        
        if (globalVolume == 0 && bEffectSound)
            return null;

        if (false == bEffectSound)
        {
            AudioSource source = _listener.AddComponent<AudioSource>();
            _SetMixGroup(source, mixgroup);

            source.priority = 255;
            source.volume = globalVolume;
            source.clip = clip;
            source.Play();
            source.loop = true;

            fcSoundInfo info = new fcSoundInfo(clip.name, source);
            info.fade_in = true;
            info.time = time;
            info._other_low = noLowVolume;

            info._loop_interval = loop_interval;
            info._interval_time = loop_interval;

            if (info._loop_interval > 0.0f)
                source.loop = false;

            _SoundList.Add(info);

            return info;
        }
        else
        {
            AudioSource source = null;
            if( noLowVolume)
                source = _listener.AddComponent<AudioSource>();
            else
                source = GetAudioSource(_listener);

            _SetMixGroup(source, mixgroup);

            source.volume = globalVolume;
            source.PlayOneShot(clip, globalVolume);

            fcSoundInfo info = new fcSoundInfo(clip.name, source);
            info._other_low = noLowVolume;


            if( noLowVolume)
            {
                _noLowVolumes.Add(info);
            }
            else
            {
                _oneShotSound.Add(info);
            }
            
            return info;
        }
    }

    public fcSoundInfo PlaySound3D(GameObject sourcer, AudioClip clip, float volume, 
        bool chracterSound = false, bool noLowVolume = false, fcE_SOUND_MIXER_GROUP mixgroup = fcE_SOUND_MIXER_GROUP.None )
    {
        if (sourcer == null || clip == null)
            return null;

        if( _effectVolume == 0 )
            return null;

        _listener = GetListener();

        if( _listener == null)
        {
            fcDelayedPlaySoundInfo delayed_info = new fcDelayedPlaySoundInfo();
            delayed_info.clip = clip;
            delayed_info.sourcer = sourcer;
            delayed_info._mixerGroup = mixgroup;
            _delayed_sound_info.Add(delayed_info);
            return null;
        }


        if ( !_isEffectMute )
        {
            AudioSource source = null;
            if (noLowVolume)
                source = sourcer.AddComponent<AudioSource>();
            else
                source = GetAudioSource(sourcer);

            _SetMixGroup(source, mixgroup);

            source.pitch = 1f;
            source.rolloffMode = AudioRolloffMode.Linear;
            source.maxDistance = 30f;

            source.volume = volume * _effectVolume;
            source.PlayOneShot(clip, volume * _effectVolume);

            fcSoundInfo info = new fcSoundInfo(clip.name, source);
            info._other_low = noLowVolume;

            if (noLowVolume)
            {
                _noLowVolumes.Add(info);
            }
            else
            {
                _oneShot3DSound.Add(info);
            }

            if (chracterSound)
            {
                fcAnimationController character = sourcer.GetComponent<fcAnimationController>();
                if (character != null && character.character != null)
                {
                    character.character.playSounds.Add(source);
                }
            }

            return info;
        }
        else
        {
            return null;
        }
    }

    public void PlaySound3D(GameObject sourcer, AudioClip clip, fcE_SOUND_MIXER_GROUP mixerGroup = fcE_SOUND_MIXER_GROUP.None)
    {
        PlaySound3D(sourcer, clip ,1f, false, false, mixerGroup);
    }

    public void PlaySound3D(GameObject sourcer, string sound_name, fcE_SOUND_MIXER_GROUP mixerGroup = fcE_SOUND_MIXER_GROUP.None)
    {
        AudioClip clip = LoadSound(sound_name);
        PlaySound3D(sourcer, clip, mixerGroup);
    }

    public void RemoveSound(fcE_SOUND_TYPE soundType, float time = 0.5f)
    {
        if (false == System.Enum.IsDefined(typeof(fcE_SOUND_TYPE), soundType))
        {
            return;
        }

        fcSoundListInfo _info = _soundLoadListInfo[(int)soundType];
        if (_info == null) { return; }

        fcSoundInfo check_info = _SoundList.Find(item =>
        {
            if (item.m_strName == _info._fileName)
                return true;
            for (int n = 1; n <= _info._numCount; ++n)
            {
                if (item.m_strName == string.Format("{0}{1}", _info._fileName, n))
                    return true;
            }
            return false;
        });
        if (check_info != null)
        {
            if (0f == check_info.time)
            {
                //false가 되면 사운드 꺼짐
                check_info.time = time > 0f ? time : 0.1f;

            }
            check_info.fade_in = false;
        }
    }

    /// <summary>
    /// strSound라는 이름의 소리를 제거합니다
    /// Fade out됩니다.
    /// </summary>
    /// <param name="strSound">사운드명</param>
    /// <param name="time">사라지는데 걸리는 시간</param>
    public void RemoveSound( string strSound, float time = 0.5f )
    {
        // 풀패스일 경우 확장자 없앰  
        strSound = Path.GetFileNameWithoutExtension(strSound);

        List<fcSoundInfo> info = _SoundList.FindAll(item => { return item.m_strName == strSound; });
        if (info != null)
        {
            for ( int count = 0; count < info.Count; ++count )
            {
                var element = info[count];
                if (0f == element.time)
                {
                    //false가 되면 사운드 꺼짐
                    element.time = time > 0f ? time : 0.1f;

                }
                element.fade_in = false;
            }
       
        }
    }

    /// <summary>
    /// 등록된 모든 사운드를 제거합니다.
    /// </summary>
    public void RemoveAll(bool ignoreSceneCheck = false)
    {
        if (false == ignoreSceneCheck &&
            fcGameManager.Instance.p_ePrevGameSceneType == fcE_GAME_SCENE_TYPE.LoginScene)
        {
            return;
        }

        for(int i =0; i < _SoundList.Count; ++i)
        {
            fcSoundInfo element = _SoundList[i];
            if (element == null)
                continue;

            element.time = 0.3f;
            element.fade_in = false;
        }
    }

    /// <summary>
    /// 현재 등록된 사운드가 존재하는가?
    /// </summary>
    /// <returns></returns>
    public bool IsPlayingSound()
    {
        return 0 < _SoundList.Count;
    }

    /// <summary>
    /// 사운드명이 strSound인 소리가 등록되고 있는지 검사합니다.
    /// </summary>
    /// <param name="sound_name"></param>
    /// <returns></returns>
    public bool IsPlayingSound(string sound_name)
    {
        bool fadeOutCheck = true;

        sound_name = Path.GetFileNameWithoutExtension(sound_name);

        if (0 < _SoundList.Count)
        {
            fcSoundInfo element = _SoundList.Find(item => { return item.m_strName == sound_name; });
            return null != element && fadeOutCheck == element.fade_in;
        }
        return false;
    }
    
    private void SetVolumeSound(float fVolume)
    {
        for(int i =0; i < _SoundList.Count; ++i)
        {
            fcSoundInfo element = _SoundList[i];
            if (element == null)
                continue;
            if ( element.m_BGSound != null)
                element.m_BGSound.volume = fVolume > _bgmVolume ? _bgmVolume : fVolume;
        }
    }

    /// <summary>
    /// 배경음의 음량을 조절합니다.
    /// </summary>
    /// <param name="volumn">수치(0 ~ 1.0)</param>
    public void SetVolume(float bgmVolume, float effectVolume)
    {
        _bgmVolume = bgmVolume;
        _effectVolume = effectVolume;
        if (!_isBgmMute)
        {
            SetVolumeSound(_bgmVolume);
        }
    }
    

    /// <summary>
    /// 배경음 Mute를 켜고 끕니다.
    /// </summary>
    /// <param name="isMute">사운드 Mute</param>
    public void SetMuteBGM(bool isMute)
    {
        _isBgmMute = isMute;
        SetVolumeSound( _isBgmMute ? 0.0f : _bgmVolume);
    }

    /// <summary>
    /// 이펙트 Mute를 켜고 끕니다.
    /// </summary>
    /// <param name="isMute">사운드 Mute</param>
    public void SetMuteEffect(bool isMute)
    {
        _isEffectMute = isMute;
    }

    public void CollectPreloadAsset()
    {
        foreach (fcSoundListInfo element in _soundLoadListInfo)
        {
            if (element == null)
                continue;

            if (element._loadScene != fcE_GAME_SCENE_TYPE.BattleScene)
                continue;

            if (element._numCount != 0)
            {
                for (int i = 1; i <= element._numCount; i++)
                {
                    string fileName = string.Format("{0}{1}", element._fileName, i);
                    fcResourceManager.AddPreload(fcE_Preload_Type.None, fileName, typeof(AudioClip));
                }
            }
            else
            {
                fcResourceManager.AddPreload(fcE_Preload_Type.None, element._fileName, typeof(AudioClip));
            }
        }
    }

    public string GetFileName(fcE_SOUND_TYPE type)
    {
        if (false == System.Enum.IsDefined(typeof(fcE_SOUND_TYPE), type))
        {
            return string.Empty;
        }

        fcSoundListInfo _info = _soundLoadListInfo[(int)type];
        if (_info == null) { return string.Empty; }

        return _info._fileName;
    }

    #region Sound List Data 불러오기

    /// <summary>
    /// Sound 리스트 파일 불러오기
    /// </summary>
    /// <returns></returns>
    public bool LoadDataSoundList()
    {
        fcDataLoader loader = new fcDataLoader();
        if (false == loader.LoadText(AssetName.GameData.SOUND_LIST))
        {
            return false;
        }

        fcDataSheet dataSheet = loader.FindSheet(AssetName.GameData.SOUND_LIST);
        if (null == dataSheet) { return false; }

        dataSheet.Begin();
        while (dataSheet.Next())
        {
            SetSoundData(dataSheet);
        }

        // loaded check
        for (int i = 0; i < 100; ++i)
        {
            fcE_SOUND_TYPE type = (fcE_SOUND_TYPE)i;
            if (_soundLoadListInfo[i] == null)
            {
                return false;
            }
        }

        if (!MixerInit())
        {
            return false;
        }
            
        return true;

    }

    private bool MixerInit()
    {
        _mixer = fcResourceManager.Load<AudioMixer>("Sound_Mixer.mixer", fcE_Preload_Type.None);
        if (_mixer == null)
            return false;

        AudioMixerGroup[] groups = _mixer.FindMatchingGroups(string.Empty);
        foreach ( AudioMixerGroup group in groups )
        {
            if(System.Enum.IsDefined(typeof(fcE_SOUND_MIXER_GROUP), group.name))
            {
                fcE_SOUND_MIXER_GROUP findType = (fcE_SOUND_MIXER_GROUP)System.Enum.Parse(typeof(fcE_SOUND_MIXER_GROUP), group.name);
                if(_mixer_group_list.ContainsKey(findType) == false)
                {
                    _mixer_group_list.Add(findType, group);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 실제로 Sound 리스트 데이터 세팅하기
    /// </summary>
    /// <param name="dataSheet"></param>
    /// <returns></returns>
    private bool SetSoundData(fcDataSheet dataSheet)
    {
        int key = -1;
        string name = string.Empty;
        string fileName = string.Empty;
        string loadScene = string.Empty;
        int count = 0;
        string mixergroup = string.Empty;


        if (false == dataSheet.GetData<int>("Key", ref key, false)) { return false; }                           // Key
        if (false == dataSheet.GetData<string>("Name", ref name, false)) { return false; }                      // Name
        if (false == dataSheet.GetData<string>("FileName", ref fileName, false)) { return false; }              // FileName
        if (false == dataSheet.GetData<string>("LoadScene", ref loadScene, false)) { return false; }            // LoadScene
        if (false == dataSheet.GetData<int>("Count", ref count, false)) { return false; }                       // Count
        if (false == dataSheet.GetData<string>("MixerGroup", ref mixergroup, false)) { return false; }          // MixerGroup

        name = name.Trim();
        fileName = fileName.Trim();
        loadScene = loadScene.Trim();

        var type = (fcE_SOUND_TYPE)key;
        if (type.ToString() == name)
        {
            if (System.Enum.IsDefined(typeof(fcE_GAME_SCENE_TYPE), loadScene))
            {
                var sceneType = (fcE_GAME_SCENE_TYPE)Enum.Parse(typeof(fcE_GAME_SCENE_TYPE), loadScene);
                fcE_SOUND_MIXER_GROUP groupType = (fcE_SOUND_MIXER_GROUP)Enum.Parse(typeof(fcE_SOUND_MIXER_GROUP), mixergroup);
                _soundLoadListInfo[key] = new fcSoundListInfo(type, fileName, sceneType, count, groupType);
            }
            else
            {
                return false;
            }
        }

        return true;
    }
    #endregion
}
