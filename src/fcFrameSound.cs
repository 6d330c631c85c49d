/*
 * Frame event that plays one sound, chosen at random by weight from a list loaded from JSON. _Load
 * fills Frame_Sound_info entries from the SoundInfo array. Execute sums their rates, draws a
 * number and plays the matching clip as a 3D sound at the parent, loading and caching the clip the
 * first time it is picked. CollectPreloadAsset queues every listed clip for preloading.
 */
using UnityEngine;
using System.Collections.Generic;

using SimpleJSON; // Json;


//=============================================================================================
// 22. Sound Info
//=============================================================================================
public class fcFrameSound : fcFrameEdit, fcFrameBase
{
    #region embedded types
    /// <summary>
    /// One candidate sound: its resource name, volume, weight and lazily loaded clip.
    /// </summary>
    public class Frame_Sound_info
    {
        public AudioClip _audioClip = null;

        public fcXmlNode _node = null;

        public string _audioName = string.Empty;

        public float _volume = 1.0f;

        public int _rate = 1;

        public JSONClass _jsonNode = new JSONClass();

    }
    #endregion

    float _frameTime = 0.01f;
    public float p_frameTime
    {
        get { return _frameTime; }
        set { _frameTime = value; }
    }

    List<Frame_Sound_info> _audioInfos = new List<Frame_Sound_info>();

    public fcFrameSound(string name, JSONNode node) : base(name, node)
    {

    }

    protected override fcFrameEdit _AddChild(JSONNode node, string classType, string animName) { return null; }

    protected override bool _Load(JSONNode node)
    {
        _frameTime = node["Time"].AsFloat;

        JSONNode subChild = node["SoundInfo"];

        // An empty SoundInfo array keeps any earlier entries; a non-empty one replaces them.
        if (0 == subChild.Count) { return true; }

        _audioInfos.Clear();

        for (int j = 0; j < subChild.Count; j++)
        {
            JSONNode pItem = subChild[j];

            Frame_Sound_info temp = new Frame_Sound_info();
            temp._volume = pItem["Volume"].AsFloat;
            temp._audioName = (string)pItem["ResName"];
            temp._rate = pItem["Rate"].AsInt;
            temp._jsonNode.Value = (string)pItem;

            _audioInfos.Add(temp);
        }
        return true;
    }

    public void Execute(GameObject parent, float currentTime, bool isVisible)
    {
        int rateAll = IF_CONSTANT.Zero;

        for (int k = 0; k < _audioInfos.Count; k++)
        {
            rateAll += _audioInfos[k]._rate;
        }

        // parent must not be null, because GetComponent is called on it directly.
        fcAnimationController targetController = parent.GetComponent<fcAnimationController>();
        bool characterFocusSound = false;
        if (null != targetController && null != targetController.character)
        {
            characterFocusSound =  targetController.character.p_CharacerFocus_CriticalSoundOn;
        }
        // The int Random.Range excludes its upper bound. With rates 1 and 3, a draw of 0 picks the
        // first entry and 1 to 3 pick the second. When every rate is zero, the draw is 0, no entry
        // matches, and nothing plays.
        int result = Random.Range(IF_CONSTANT.Zero, rateAll);
    
        
        int rateTemp = 0;
        
        for (int m = 0; m < _audioInfos.Count; m++)
        {
            Frame_Sound_info item = _audioInfos[m];

            rateTemp += item._rate;

            if (result < rateTemp)
            {
                // The clip is loaded by name with an ".ogg" suffix and cached on the entry. If
                // loading fails, nothing plays and the next pick tries again.
                if (null == item._audioClip)
                {
                    item._audioClip = fcResourceManager.Load<AudioClip>(item._audioName + ".ogg", fcE_Preload_Type.None);
                }

                if (null == item._audioClip) { break; }
                fcSingleton<fcSoundManager>.Instance.PlaySound3D(parent, item._audioClip, item._volume, true, characterFocusSound, fcE_SOUND_MIXER_GROUP.BattleSFX);

                break;
            }

        }
    }

    public void EndProcess(GameObject parent) { }

    public void CollectPreloadAsset()
    {
        fcE_Preload_Type ePreload = fcBattleManager.Instance.p_current_preload_type;
        foreach (Frame_Sound_info item in _audioInfos)
        {
            fcResourceManager.AddPreload(ePreload, item._audioName, typeof(AudioClip));
        }
    }
}
