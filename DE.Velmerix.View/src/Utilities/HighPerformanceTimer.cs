namespace DE.Velmerix.View.Utilities
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Threading;

    /// <summary>
    /// This class provides high resolution timer based on the Windows' QueryPerformance API.
    /// </summary>
    public class HighPerformanceTimer
    {
        //
        //Private Attributes
        //

        // Performance timings variables.
        private long startTime;
        /// <summary>
        /// Stays zero until Stop is called, so Duration before Stop is negative of the elapsed
        /// start reading divided by the frequency.
        /// </summary>
        private long stopTime;
        /// <summary>
        /// Counts per second reported by the OS, read once and fixed for the life of this instance.
        /// </summary>
        private readonly long frequency;

        //
        // Native Methods
        //

        /// <summary>
        /// Win32 Call to get performance counter.
        /// </summary>
        /// <param name="lpPerformanceCount">Counter value.</param>
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

        /// <summary>
        /// Win32 call to get performance frequency.
        /// </summary>
        /// <param name="lpFrequency">Frequency value.</param>
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(out long lpFrequency);

        //
        // Public Properties
        //

        /// <summary>
        /// Gets access to the number of seconds passed between start and stop calls.
        /// </summary>
        public double Duration
        {
            get
            {
                // Calculate Interval.
                var ticks = (this.stopTime - this.startTime);
                // Counter ticks divided by ticks per second gives seconds; with a frequency of
                // 10000000, 25000000 ticks is 2.5 seconds.
                return ((double)ticks / this.frequency);
            }
        }

        //
        // Public Methods
        //

        /// <summary>
        /// Initializes a new instance of the <see cref="HighPerformanceTimer"/> class.
        /// The start and stop values are init to zero.
        /// </summary>
        public HighPerformanceTimer()
        {
            this.startTime = 0;
            this.stopTime = 0;

            // Failure here means no usable counter, so construction fails rather than leaving a
            // zero frequency that Duration would divide by.
            if (QueryPerformanceFrequency(out this.frequency) == false)
            {
                // high-performance counter is not supported, throw an exception.
                throw new Win32Exception("High-performance counter is not supported!");
            }           
        }

        /// <summary>
        /// Starts the timer.
        /// </summary>
        public void Start()
        {
            // yield the rest of the current time slice to increase accuracy
            Thread.Sleep(0);
            // start measurement
            QueryPerformanceCounter(out this.startTime);
        }

        /// <summary>
        /// Stop the timer.
        /// </summary>
        public void Stop()
        {
            // Only the stop reading is taken, so calling Stop again without Start measures from
            // the same start point.
            QueryPerformanceCounter(out this.stopTime);
        }
    }
}
