// Stand-in for the EasyMovieTexture video player (MediaPlayerCtrl): no video decoder here, so a loaded clip answers with an error on the next frame and shows no picture.
using System.IO;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public enum MEDIAPLAYER_ERROR
	{
		MEDIA_ERROR_NOT_VALID_FOR_PROGRESSIVE_PLAYBACK = 200,
		MEDIA_ERROR_IO = -1004,
		MEDIA_ERROR_MALFORMED = -1007,
		MEDIA_ERROR_TIMED_OUT = -110,
		MEDIA_ERROR_UNSUPPORTED = -1010,
		MEDIA_ERROR_SERVER_DIED = 100,
		MEDIA_ERROR_UNKNOWN = 1
	}

	public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR }

	public delegate void VideoEnd();
	public delegate void VideoError(MEDIAPLAYER_ERROR errorCode, MEDIAPLAYER_ERROR errorCodeExtra);

	public GameObject[] m_TargetMaterial;
	public bool m_bAutoPlay = true;
	public bool m_bLoop;
	public string m_strFileName;
	public VideoEnd OnEnd;
	public VideoError OnVideoError;

	MEDIAPLAYER_STATE _state = MEDIAPLAYER_STATE.NOT_READY;
	MEDIAPLAYER_ERROR _pendingError;
	bool _errorPending;

	/// <summary>
	/// Nothing ever plays: the state becomes ERROR, the next Update reports MEDIA_ERROR_UNSUPPORTED
	/// if the file exists or MEDIA_ERROR_IO if not, only once, and OnEnd never fires.
	/// </summary>
	public void Load(string strFileName)
	{
		m_strFileName = strFileName;
		_state = MEDIAPLAYER_STATE.ERROR;
		_pendingError = File.Exists(strFileName) ? MEDIAPLAYER_ERROR.MEDIA_ERROR_UNSUPPORTED : MEDIAPLAYER_ERROR.MEDIA_ERROR_IO;
		_errorPending = true;
	}

	void Update()
	{
		if (!_errorPending) return;
		_errorPending = false;
		if (OnVideoError != null) OnVideoError(_pendingError, MEDIAPLAYER_ERROR.MEDIA_ERROR_UNKNOWN);
	}

	public Texture2D GetVideoTexture() { return null; }
	public MEDIAPLAYER_STATE GetCurrentState() { return _state; }
	public void Play() { }
	public void Pause() { }
	public void Stop() { }
}
