// Stand-in for AVPro Video (RenderHeads.Media.AVProVideo), not its code: a plain player that decodes
// and shows nothing. It keeps the path, the width, height and duration read from the file's header
// with TagLibSharp (0 when it cannot be read), and a position that runs with Time while playing.
using System;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaControl
    {
        void Play();
        void Pause();
        void Stop();
        void Seek(float timeMs);
        void SetVolume(float volume);
        float GetCurrentTimeMs();
    }

    public interface IMediaInfo
    {
        int GetVideoWidth();
        int GetVideoHeight();
        float GetDurationMs();
    }

    public class MediaPlayer : MonoBehaviour, IMediaControl, IMediaInfo
    {
        public enum FileLocation
        {
            AbsolutePathOrURL
        }

        public string m_VideoPath;
        public bool m_AutoOpen;
        int width;
        int height;
        float duration;
        float position;
        float since;
        float volume=1;
        bool playing;

        public IMediaControl Control => this;
        public IMediaInfo Info => this;

        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay)
        {
            m_VideoPath=path;
            width=height=0;
            duration=position=0;
            try
            {
                using(TagLib.File file=TagLib.File.Create(path))
                {
                    width=file.Properties.VideoWidth;
                    height=file.Properties.VideoHeight;
                    duration=(float) file.Properties.Duration.TotalMilliseconds;
                }
            }
            catch(Exception e)
            {
                Debug.LogWarning("No video header in "+path+": "+e.Message);
            }
            playing=false;
            if(autoPlay)
            {
                Play();
            }
            return true;
        }

        public void Play()
        {
            position=GetCurrentTimeMs();
            since=Time.time;
            playing=true;
        }

        public void Pause()
        {
            position=GetCurrentTimeMs();
            playing=false;
        }

        public void Stop()
        {
            Pause();
        }

        public void Seek(float timeMs)
        {
            position=timeMs;
            since=Time.time;
        }

        public void SetVolume(float volume)
        {
            this.volume=volume;
        }

        public float GetCurrentTimeMs()
        {
            // Unlike AVPro, which reports the decoder's position, this time comes from the clock
            // alone: 2.5 s after Play from 1000 ms it reads 3500 ms, capped at the duration, so
            // with a duration of 0 from an unread header it stays at 0.
            return playing? Math.Min(duration, position+(Time.time-since)*1000) : position;
        }

        public int GetVideoWidth()
        {
            return width;
        }

        public int GetVideoHeight()
        {
            return height;
        }

        public float GetDurationMs()
        {
            return duration;
        }

        internal override string Shown()
        {
            return " media="+m_VideoPath+(playing? " playing" : " paused")+" time="+(int) GetCurrentTimeMs()+"ms volume="+volume;
        }
    }

    public class DisplayUGUI : Behaviour
    {
        public MediaPlayer _mediaPlayer;
    }
}
