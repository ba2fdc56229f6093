using System;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Game time: pause, time scale and the launch time stamp.
    /// </summary>
    public class TimeManager : MonoBehaviour
    {
        /// <summary>
        /// Fixed step of the character physics, in seconds per frame.
        /// </summary>
        public const float FrameTime = 0.02f;

        /// <summary>
        /// TimeStamp counts seconds from here, the Unix epoch, as the time server does.
        /// </summary>
        public static readonly DateTime TimeZeroPoint = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static TimeManager Instance;

        private bool isPaused;
        private float timeScaleBeforePause = 1;

        public int TimeStamp { get; set; }

        public bool IsPaused
        {
            get { return isPaused; }
        }

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// stopTime also stops scaled time; a second Pause before UnPause does nothing.
        /// </summary>
        public void Pause(bool stopTime)
        {
            if (isPaused)
            {
                return;
            }
            isPaused = true;
            timeScaleBeforePause = Time.timeScale;
            if (stopTime)
            {
                Time.timeScale = 0;
            }
        }

        /// <summary>
        /// restoreTime gives back the time scale from before Pause; UnPause when not paused does
        /// nothing.
        /// </summary>
        public void UnPause(bool restoreTime)
        {
            if (!isPaused)
            {
                return;
            }
            isPaused = false;
            if (restoreTime)
            {
                Time.timeScale = timeScaleBeforePause;
            }
        }

        /// <summary>
        /// While paused the scale is kept for UnPause.
        /// </summary>
        public void SetTimeScale(float timeScale)
        {
            if (isPaused)
            {
                timeScaleBeforePause = timeScale;
            }
            else
            {
                Time.timeScale = timeScale;
            }
        }
    }
}
