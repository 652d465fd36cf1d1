// Stand-in for the engine's clock: a millisecond clock advanced in fixed steps, pausable.
namespace Quasar.Global
{
    /// <summary>
    /// A clock counting milliseconds. It only moves when <see cref="Clock"/> is called: the engine
    /// clocks <see cref="DefaultTimer"/> once per frame with the frame's real duration, and a stage
    /// clocks its own timer by a fixed step. While paused, clocking moves nothing.
    /// The "Current" forms read the same value as the plain forms (the time reached at the last
    /// <see cref="Clock"/>), and the "Seconds" forms are the same times divided by 1000.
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

        /// <summary>
        /// The engine's frame clock, clocked once per update by the main loop.
        /// </summary>
        public static Timer DefaultTimer
        {
            get { return defaultTimer; }
        }

        /// <summary>
        /// Milliseconds clocked since the start or the last <see cref="Reset"/>.
        /// </summary>
        public long TotalTime
        {
            get { return totalTime; }
        }

        /// <summary>
        /// <see cref="TotalTime"/> in seconds.
        /// </summary>
        public float TotalTimeSeconds
        {
            get { return totalTime / 1000f; }
        }

        /// <summary>
        /// The current time in milliseconds; the same value as <see cref="TotalTime"/>.
        /// </summary>
        public long CurrentTotalTime
        {
            get { return totalTime; }
        }

        /// <summary>
        /// <see cref="CurrentTotalTime"/> in seconds.
        /// </summary>
        public float CurrentTotalTimeSeconds
        {
            get { return totalTime / 1000f; }
        }

        /// <summary>
        /// Milliseconds added by the last <see cref="Clock"/> call (0 if it was paused).
        /// </summary>
        public int LastInterval
        {
            get { return lastInterval; }
        }

        /// <summary>
        /// <see cref="LastInterval"/> in seconds.
        /// </summary>
        public float LastIntervalSeconds
        {
            get { return lastInterval / 1000f; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Advances the clock by the given milliseconds, unless paused (then the interval is 0).
        /// </summary>
        public void Clock(int milliseconds)
        {
            lastInterval = paused ? 0 : milliseconds;
            totalTime += lastInterval;
        }

        /// <summary>
        /// Milliseconds elapsed from a time taken from <see cref="TotalTime"/> to now.
        /// </summary>
        public long TimeSince(long time)
        {
            return totalTime - time;
        }

        /// <summary>
        /// Seconds elapsed from a time taken from <see cref="TotalTimeSeconds"/> to now.
        /// </summary>
        public float TimeSince(float timeSeconds)
        {
            return TotalTimeSeconds - timeSeconds;
        }

        /// <summary>
        /// Stops the clock: <see cref="Clock"/> adds nothing until <see cref="Resume"/>.
        /// </summary>
        public void Pause()
        {
            paused = true;
        }

        /// <summary>
        /// Lets the clock run again after <see cref="Pause"/>.
        /// </summary>
        public void Resume()
        {
            paused = false;
        }

        /// <summary>
        /// Sets the time and the last interval back to zero; the paused state is kept.
        /// </summary>
        public void Reset()
        {
            totalTime = 0;
            lastInterval = 0;
        }

        #endregion
    }
}
