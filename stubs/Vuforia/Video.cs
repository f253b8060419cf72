// Stand-in for the AR SDK sample's video playback on a target: a plain player of a file on simulated time
// (every video lasts the "videoLength" setting, 5 s by default).
using System.IO;
using UnityEngine;

public class VideoPlayerHelper
{
	public enum MediaState { REACHED_END, PAUSED, STOPPED, PLAYING, READY, NOT_READY, ERROR }
	public string mFilename;
	MediaState state = MediaState.NOT_READY;
	float from, since;

	internal void Load(string path)
	{
		mFilename = path;
		byte[] head = new byte[8];
		if (File.Exists(path)) using (FileStream f = File.OpenRead(path)) f.ReadAtLeast(head, 8, false);
		from = 0;
		// A file that is not an MP4 (no "ftyp" box first) does not open.
		Set(System.Text.Encoding.ASCII.GetString(head, 4, 4) == "ftyp" ? MediaState.READY : MediaState.ERROR);
	}
	void Set(MediaState s) { state = s; Debug.Log("video " + mFilename + ": " + s + " at " + from); }
	public bool IsPlayableOnTexture() { return true; }
	public MediaState GetStatus()
	{
		if (state == MediaState.PLAYING && GetCurrentPosition() >= Length) { from = Length; Set(MediaState.REACHED_END); }
		return state;
	}
	static float Length { get { return float.Parse(Engine.Setting("videoLength", "5"), System.Globalization.CultureInfo.InvariantCulture); } }
	public float GetCurrentPosition() { return state == MediaState.PLAYING ? Mathf.Min(Length, from + Time.time - since) : from; }
	public void Play(bool fullScreen, float seekPosition)
	{
		if (state == MediaState.ERROR || state == MediaState.NOT_READY) return;
		from = seekPosition; since = Time.time;
		Set(MediaState.PLAYING);
	}
	public void Pause()
	{
		if (GetStatus() != MediaState.PLAYING) return;
		from = GetCurrentPosition();
		Set(MediaState.PAUSED);
	}
}

public class VideoPlaybackBehaviour : MonoBehaviour
{
	public string m_path;
	public bool m_autoPlay;
	public Texture KeyframeTexture;
	public VideoPlayerHelper mVideoPlayer;
	bool wasTracked;
	public VideoPlayerHelper VideoPlayer { get { return mVideoPlayer; } }
	public VideoPlayerHelper.MediaState CurrentState { get { return mVideoPlayer.GetStatus(); } }

	void Awake() { mVideoPlayer = new VideoPlayerHelper(); }
	// The file is (re)opened when the path is set, the player runs on, and autoplay starts it when the target above it is found.
	void Update()
	{
		if (m_path != mVideoPlayer.mFilename) mVideoPlayer.Load(m_path);
		bool tracked = false;
		for (Transform p = transform; p != null; p = p.parent) { Vuforia.TrackableBehaviour t = p.GetComponent<Vuforia.TrackableBehaviour>(); if (t) { tracked = t.CurrentStatus == Vuforia.TrackableBehaviour.Status.TRACKED; break; } }
		if (CurrentState != VideoPlayerHelper.MediaState.PLAYING && tracked && !wasTracked && m_autoPlay) mVideoPlayer.Play(false, mVideoPlayer.GetCurrentPosition());
		wasTracked = tracked;
	}
	internal override string Describe() { return m_path + " " + mVideoPlayer?.GetStatus(); }
}
