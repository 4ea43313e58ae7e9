// Stand-in for the MediaPlayerCtrl video player component (no video device here): Play() "plays" m_strFileName for StandInDuration seconds of Time.deltaTime, then raises OnEnd.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR }

    public delegate void VideoEnd();

    public string m_strFileName = "";
    public VideoEnd OnEnd;

    // Stand-in only: how long any video plays, in seconds.
    public float StandInDuration = 3f;

    private MEDIAPLAYER_STATE _state = MEDIAPLAYER_STATE.NOT_READY;
    private float _position;

    public MEDIAPLAYER_STATE GetCurrentState() => _state;

    public void Play()
    {
        if (string.IsNullOrEmpty(m_strFileName))
        {
            _state = MEDIAPLAYER_STATE.ERROR;
            Debug.LogError("MediaPlayerCtrl: no file name to play.");
            return;
        }
        _position = 0f;
        _state = MEDIAPLAYER_STATE.PLAYING;
        Debug.Log("MediaPlayerCtrl: playing '" + m_strFileName + "'");
    }

    private void Update()
    {
        if (_state != MEDIAPLAYER_STATE.PLAYING) return;
        _position += Time.deltaTime;
        if (_position + 1e-4f < StandInDuration) return; // float frame times add up to a hair under whole seconds
        _state = MEDIAPLAYER_STATE.END;
        OnEnd?.Invoke();
    }
}
