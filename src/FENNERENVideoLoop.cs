/*
 * Checks the prefab's video player every frame and restarts it from position zero when it reports
 * the end of the clip, pausing other playing videos first. A restarted flag keeps the same end
 * state from triggering a restart on every frame, and a coroutine clears it two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FENNERENVideoLoop : MonoBehaviour
{
    public GameObject new_video_prefab;
    int counter;
    VideoPlaybackBehaviour video_playbehave;
    /// <summary>
    /// Stays true for two seconds after a restart, while the status may still read REACHED_END.
    /// </summary>
    bool restarted;

    void Start()
    {
        video_playbehave = (VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour");
    }

    void Update()
    {
        // Each link is checked because the player may not exist or support texture playback yet;
        // until then nothing happens.
        if (new_video_prefab != null && video_playbehave != null && video_playbehave.mVideoPlayer != null && video_playbehave.mVideoPlayer.IsPlayableOnTexture())
        {
            VideoPlayerHelper.MediaState state = video_playbehave.VideoPlayer.GetStatus();
            if (state == VideoPlayerHelper.MediaState.REACHED_END && restarted == false)
            {
                Debug.Log("f [22] VIDEO REACHED_END");
                restarted = true;
                PauseOtherVideos(video_playbehave);
                // Position zero restarts the clip from its beginning.
                video_playbehave.mVideoPlayer.Play(false, 0);
                StartCoroutine(ClearRestarted());
            }
        }
        else
        {
        }
    }

    IEnumerator ClearRestarted()
    {
        yield return new WaitForSeconds(2f);
        restarted = false;
    }

    void PauseOtherVideos(VideoPlaybackBehaviour currentVideo)
    {
        VideoPlaybackBehaviour[] allVideos = (VideoPlaybackBehaviour[])FindObjectsOfType(typeof(VideoPlaybackBehaviour));

        foreach (VideoPlaybackBehaviour video in allVideos)
        {
            if (video != currentVideo && video.CurrentState == VideoPlayerHelper.MediaState.PLAYING)
            {
                video.VideoPlayer.Pause();
            }
        }
    }
}
