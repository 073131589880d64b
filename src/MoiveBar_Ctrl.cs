/*
 * Each frame sets the Slider on its object to elapsed over total time, e.g. 30000 of 120000 ms
 * gives 0.25; a missing player or zero duration skips the update.
 */
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

//影片進度條
public class MoiveBar_Ctrl : MonoBehaviour
{
    public MediaPlayer PlayingPlayer;

    void Update()
    {
        if (PlayingPlayer == null || PlayingPlayer.Info.GetDurationMs() <= 0)
        {
            return;
        }
        GetComponent<Slider>().value = PlayingPlayer.Control.GetCurrentTimeMs() / PlayingPlayer.Info.GetDurationMs();
    }
}
