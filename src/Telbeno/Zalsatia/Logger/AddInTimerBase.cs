using System;
using System.Diagnostics;
using System.Threading;

namespace Telbeno.Zalsatia.Logger
{
    /// <summary>
    /// The base of the add-in's timers: a described stopwatch that is enabled while the
    /// "AddInTrace" switch is at or above the timer's trace level.
    /// </summary>
    public class AddInTimerBase
    {
        /// <summary>The Id of the last timer made in the process.</summary>
        static private long _lastId;
        /// <summary>The stopwatch that measures the duration.</summary>
        private readonly Stopwatch m_Stopwatch = new Stopwatch();
        /// <summary>The trace level that the timer writes at.</summary>
        private readonly uint m_TraceLevel;
        /// <summary>The description of the timer.</summary>
        private readonly string m_Description;
        /// <summary>The Id of the timer.</summary>
        private readonly long m_Id;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddInTimerBase" /> class.
        /// </summary>
        /// <param name="traceLevel">The trace level, as a <see cref="TraceLevel" /> value.</param>
        /// <param name="description">The description.</param>
        protected AddInTimerBase(uint traceLevel, string description)
        {
            m_TraceLevel = traceLevel;
            m_Description = description;
            m_Id = Interlocked.Increment(ref _lastId);
        }

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get { return m_Description; }
        }

        /// <summary>Gets the Id, unique to each timer made in the process.</summary>
        public long Id
        {
            get { return m_Id; }
        }

        /// <summary>Gets a value indicating whether the "AddInTrace" switch reaches the timer's trace level.</summary>
        public bool Enabled
        {
            get { return (uint)AddInTrace.Switch.Level >= m_TraceLevel; }
        }

        /// <summary>Gets the time that the stopwatch measured.</summary>
        public TimeSpan Duration
        {
            get { return m_Stopwatch.Elapsed; }
        }

        /// <summary>Starts the stopwatch.</summary>
        protected void Start()
        {
            m_Stopwatch.Start();
        }

        /// <summary>Stops the stopwatch.</summary>
        protected void Stop()
        {
            m_Stopwatch.Stop();
        }
    }
}
