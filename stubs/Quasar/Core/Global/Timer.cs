// Stand-in for the engine's clock: a millisecond clock advanced in fixed steps, pausable.
namespace Quasar.Global
{
    /// <summary>
    /// It only moves when <see cref="Clock"/> is called: the engine clocks <see cref="DefaultTimer"/> once
    /// per frame with the frame's real duration, and a stage clocks its own timer by a fixed step. While
    /// paused, clocking moves nothing. The "Current" forms read the same value as the plain forms (the time
    /// reached at the last <see cref="Clock"/>), and the "Seconds" forms are the same times divided by 1000.
    /// </summary>
    public class Timer
    {
        #region Fields

        private static readonly Timer defaultTimer = new Timer();

        private long totalTime;
        private int lastInterval;
        private bool paused;

        #endregion

        #region Properties

        public static Timer DefaultTimer
        {
            get { return defaultTimer; }
        }

        /// <summary>Milliseconds clocked since the start or the last <see cref="Reset"/>.</summary>
        public long TotalTime
        {
            get { return totalTime; }
        }

        public float TotalTimeSeconds
        {
            get { return totalTime / 1000f; }
        }

        public long CurrentTotalTime
        {
            get { return totalTime; }
        }

        public float CurrentTotalTimeSeconds
        {
            get { return totalTime / 1000f; }
        }

        /// <summary>Milliseconds added by the last <see cref="Clock"/> call (0 if it was paused).</summary>
        public int LastInterval
        {
            get { return lastInterval; }
        }

        public float LastIntervalSeconds
        {
            get { return lastInterval / 1000f; }
        }

        #endregion

        #region Methods

        public void Clock(int milliseconds)
        {
            lastInterval = paused ? 0 : milliseconds;
            totalTime += lastInterval;
        }

        /// <summary>Milliseconds since a time read from <see cref="TotalTime"/>.</summary>
        public long TimeSince(long time)
        {
            return totalTime - time;
        }

        /// <summary>Seconds since a time read from <see cref="TotalTimeSeconds"/>.</summary>
        public float TimeSince(float timeSeconds)
        {
            return TotalTimeSeconds - timeSeconds;
        }

        public void Pause()
        {
            paused = true;
        }

        public void Resume()
        {
            paused = false;
        }

        /// <summary>The paused state is kept.</summary>
        public void Reset()
        {
            totalTime = 0;
            lastInterval = 0;
        }

        #endregion
    }
}
