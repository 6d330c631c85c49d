/*
 * Plays a movie onto a RawImage through a MediaPlayerCtrl on the same GameObject. Awake prepares
 * the player with one target slot and autoplay and looping off; Init loads the movie, applies the
 * caller's loop and autoplay choices and shows the video texture. When playback ends or fails, the
 * stored callback runs and the object deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class fcUITextureMovie : MonoBehaviour
{
    RawImage _texture;

    public Callback p_end_play_cb; 

    MediaPlayerCtrl _mpc;

    void Awake()
    {
        _mpc = gameObject.GetComponent<MediaPlayerCtrl>();

        if(_mpc == null)
        {
            // A player is added only when none is attached, so an existing one is reused.
            _mpc = gameObject.AddComponent<MediaPlayerCtrl>();
        }

        // A single slot, filled by Init with the RawImage's GameObject.
        _mpc.m_TargetMaterial = new GameObject[1];

        _mpc.m_bAutoPlay = false;
        _mpc.m_bLoop = false;
        

        _mpc.OnEnd = new MediaPlayerCtrl.VideoEnd( EndCallback );
        _mpc.OnVideoError = new MediaPlayerCtrl.VideoError(ErrorCallback);
    }

    string _GetLocalPath()
    {
        string path = string.Empty;

        path = Application.persistentDataPath + "/";

        return path;
    }

    public void Init(string movie_name, RawImage texture, Callback end_cb = null, bool is_start_now = true, bool is_loop = false, bool is_streaming = false)
    {
        // A null texture returns at once, leaving the object, player and callback unchanged.
        if(texture == null)
            return;

        _texture = texture;

        // Activating first makes Unity run Awake if it has not run yet, so _mpc is set before it
        // is used below.
        gameObject.SetActive(true);

        _mpc.m_TargetMaterial[0] = _texture.gameObject;

        string path = string.Empty;

        p_end_play_cb = end_cb;

        path = movie_name;

        // movie_name is passed to Load exactly as given.
        _mpc.Load( path ); 

        // Loop and autoplay are set after Load.
        _mpc.m_bLoop = is_loop;
        _mpc.m_bAutoPlay = is_start_now;

        _texture.texture = _mpc.GetVideoTexture();
    }

    public void SaveMovieFile(string file_path, byte[] file_byte)
    {
        // WriteAllBytes creates the file or replaces an existing one.
        System.IO.File.WriteAllBytes(file_path, file_byte);
    }

    public void EndCallback()
    {
        if(p_end_play_cb != null)
        {
            p_end_play_cb();
        }

        gameObject.SetActive(false);
    }

    public void ErrorCallback(MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCode, MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCodeExtra)
    {
        // Errors end playback the same way, so the callback runs whether or not the movie played.
        EndCallback();
    }

    public void Play()
    {
        _mpc.Play();
    }

    public void Stop()
    {
        _mpc.Stop();
    }

    public void Pause()
    {
        _mpc.Pause();
    }

    public bool IsPlaying()
    {
        return _mpc.GetCurrentState()== MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING;
    }


}
