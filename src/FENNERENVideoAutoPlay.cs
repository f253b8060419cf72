/*
 * Tries to start playback of the video on the assigned prefab after a one-second wait. It starts
 * only once the player can render to a texture and is paused, ready or stopped. An attempt that
 * finds the player not yet usable starts a new Play coroutine, and the shared counter limits the
 * chain to four waiting attempts. Before playback begins, other playing videos in the scene are
 * paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FENNERENVideoAutoPlay : MonoBehaviour
{
    public GameObject new_video_prefab;
    /// <summary>
    /// Shared by every Play coroutine in the chain: calls 1 to 4 wait and try, and the fifth only
    /// logs and stops.
    /// </summary>
    int counter;

    void Start()
    {
        StartCoroutine(Play());
    }

    IEnumerator Play()
    {
        counter++;
        if (counter < 5)
        {
            // Each retry waits here again, so the four attempts are spread over about four
            // seconds.
            yield return new WaitForSeconds(1f);
            if (new_video_prefab != null)
            {
                Debug.Log("f [21]: 111");
                // A missing component gives null here, and that case ends the chain without a
                // retry.
                VideoPlaybackBehaviour video_playbehave = (VideoPlaybackBehaviour)new_video_prefab.GetComponent("VideoPlaybackBehaviour");
                if (video_playbehave != null)
                {
                    Debug.Log("f [21]: 222");
                    Debug.Log("f [21] mVideoPlayer: " + video_playbehave.mVideoPlayer);
                        if (video_playbehave.mVideoPlayer != null && video_playbehave.mVideoPlayer.IsPlayableOnTexture())
                        {
                            VideoPlayerHelper.MediaState state = video_playbehave.VideoPlayer.GetStatus();
                            if (state == VideoPlayerHelper.MediaState.PAUSED || state == VideoPlayerHelper.MediaState.READY || state == VideoPlayerHelper.MediaState.STOPPED)
                            {
                                PauseOtherVideos(video_playbehave);
                                // Playback resumes from the player's current position, so a paused
                                // video continues where it stopped instead of restarting.
                                video_playbehave.VideoPlayer.Play(false, video_playbehave.VideoPlayer.GetCurrentPosition());
                                Debug.Log("f [21]: 333");
                            }
                            else
                            {
                                print("f [21] state: " + state);
                                Debug.Log("on video class: other video state");
                                // A new coroutine is started rather than looping, and it
                                // increments the same counter.
                                StartCoroutine(Play());
                            }
                        }
                        else
                        {
                            Debug.Log("mVideoPlayer is null or device Is not PlayableOnTexture ");
                            StartCoroutine(Play());
                        }
                }
            }
            else
            {
                print("f [21] new_video_prefab is null in SDMAVAP");
            }
        }
        else
        {
            print("f [21] counter >=5");
        }
    }

    void PauseOtherVideos(VideoPlaybackBehaviour currentVideo)
    {
        // Pauses every other active VideoPlaybackBehaviour in PLAYING state and leaves
        // currentVideo and non-playing ones untouched.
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
