using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
namespace Telbeno.Zalsatia.Logger
{
    /// <summary>
    /// A scope base timing clsss to be used inside using to implicitly call the  
    /// AddInTimer methods. 
    /// </summary>
    public class ScopeTimer : AddInTimerBase, IDisposable, IAopTraceability
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ScopeTimer" /> class.
        /// </summary>
        /// <param name="description">The description.</param>
        public ScopeTimer(string description)
            : base((uint)TraceLevel.Info, description)
        {
            // Call our locla start method. No exceptions
            try
            {
                // The constructor swallows and logs every failure, so creating a timer in a using
                // statement never throws to the caller.
                StartScopeTimer();
            }
            catch (Exception exception)
            {
                AddInTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScopeTimer"/> class.
        /// </summary>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="description">The description.</param>
        [CLSCompliant(false)]
        public ScopeTimer(uint traceLevel, string description)
            : base(traceLevel, description)
        {
            // Call our locla start method. No exceptions
            try
            {
                StartScopeTimer();
            }
            catch (Exception exception)
            {
                AddInTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ScopeTimer" /> class.
        /// </summary>
        /// <remarks>
        /// This destructor method implements the canonical pattern for 
        /// object finalization.
        /// Like the Disposable pattern, finalization is not guaranteed
        /// to run because of the
        /// GC architecture selected by CLR.
        /// </remarks>
        ~ScopeTimer()
        {

            // Without Dispose, the per-thread level counter stays raised until this runs, which
            // indents later lines on the starting thread one level deeper.
            this.Dispose(false);
        }

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Performs application-defined tasks associated with freeing, 
        /// releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        /// <remarks>
        /// This method implements the canonical pattern for IDisposable 
        /// interface.
        /// This method cannot fail. Any underlying exception is written to the 
        /// log file.
        /// </remarks>
        public void Dispose()
        {

            try
            {

                Dispose(true);

                // This runs only after StopScopeTimer has decremented the counter, so the
                // finalizer cannot decrement it a second time.
                GC.SuppressFinalize(this);

            }
            catch (Exception exception)
            {
                AddInTrace.WriteException(exception);
            }
        }

        #endregion

        #region Implementation Details

        /// <summary>Flag to indicate whether object is disposed.</summary>
        private Boolean m_Disposed;
        /// <summary>Level of the nesting scope being depicted. </summary>
        private uint m_Level;
        /// <summary>Id of the thread whose level counter the start raised; 0 when none was raised.</summary>
        private int m_ThreadId;
        /// <summary>Thread Level array.</summary>
        static private uint[] _levelCounterArray = new uint[2];  
        /// <summary>Guards the thread level array, which all threads share.</summary>
        static private readonly object _levelCounterLock = new object();

        /// <summary>The state of the timer being published.</summary>
        private enum PublishState
        {
            /// <summary>The timer started.</summary>
            Start,
            /// <summary>The timer stopped.</summary>
            Stop
        }

        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(Boolean disposing)
        {

            try
            {
                if (!m_Disposed)
                {

                    // The flag is set only after the stop line, so a failed stop can be retried by
                    // a later Dispose.
                    StopScopeTimer();

                    m_Disposed = true;

                }

            }
            catch (Exception exception)
            {
                AddInTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Starts the scope timer.
        /// </summary>
        private void StartScopeTimer()
        {
            try
            {
                // Is the tracing enabled...
                if (Enabled)
                {

                    lock (_levelCounterLock)
                    {
                        // If state array too small, expand the array. 
                        if (_levelCounterArray.GetUpperBound(0) <
                            Thread.CurrentThread.ManagedThreadId + 1)
                        {

                            // Counters are indexed by managed thread id. The new array is sized to the
                            // id plus ten spare slots so that later thread ids need not grow it again
                            // at once; for example, id 5 on a two-slot array gives fifteen slots.
                            uint[] array =
                              new uint[Thread.CurrentThread.ManagedThreadId + 10];

                            // Copying keeps the nesting counters of threads already being traced.
                            _levelCounterArray.CopyTo(array, 0);

                            _levelCounterArray = array;
                        }

                        // Set our level counter to the thread level counter and increment
                        m_ThreadId = Thread.CurrentThread.ManagedThreadId;
                        m_Level = _levelCounterArray[m_ThreadId]++;
                    }

                    // Start our stopwatch
                    Start();

                    // Write our state message
                    Publish(PublishState.Start);
                }
            }
            catch (Exception exception)
            {
                AddInTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Stops the scope timer.
        /// </summary>
        private void StopScopeTimer()
        {
            // The counter decremented is the one that the start raised, whichever thread stops
            // the timer, and only if the start raised one.
            try
            {
                // Did the start raise a counter...
                if (m_ThreadId != 0)
                {
                    // Decrement our thread level counter
                    lock (_levelCounterLock)
                    {
                        _levelCounterArray[m_ThreadId]--;
                    }

                    // Stop our stopwatch ...
                    Stop();

                    // Write our state message...
                    Publish(PublishState.Stop);
                }
            }
            catch (Exception exception)
            {
                AddInTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Publishes the specified state.
        /// </summary>
        /// <param name="state">The state.</param>
        private void Publish(PublishState state)
        {
            try
            {
                // Build our message using a stringbuilder ...
                StringBuilder stringBuilder = new StringBuilder();

                // Build our indentation member...
                int leadingChars = (int)m_Level;
                // The cap keeps both the indent and the level letter bounded. Level 25 gives 'A' +
                // 25 = 'Z', and every deeper scope also prints 'Z'.
                if (leadingChars > 25)
                {
                    leadingChars = 25;
                }

                // Write the leading indentation
                if (leadingChars > 0)
                {
                    // The indent is one space per nesting level. A start at level 2 gives "  " + "
                    // ==> " + "C." + Id, and its stop gives "  " + " <== " + "C." + Id + " [1.25
                    // s] " + Description.
                    stringBuilder.Append(' ', leadingChars);
                }

                // Write our marker...
                if (state == PublishState.Start)
                {
                    stringBuilder.Append(" ==> ");
                }
                else
                {
                    stringBuilder.Append(" <== ");
                }

                // Id calculation logic
                stringBuilder.Append((char)('A' + leadingChars));
                // Each line carries the level letter and the timer Id, so the start and stop lines
                // of one scope can be matched when nested scopes interleave.
                stringBuilder.Append('.');
                stringBuilder.Append(Id);

                // State specific data...
                if (state == PublishState.Start)
                {
                    // On start lines, these ten spaces take the place of the bracketed duration
                    // shown on stop lines.
                    stringBuilder.Append("          ");
                }
                else
                {
                    stringBuilder.Append(" [");
                    // The format depends on the current culture, so separators vary between
                    // machines; 1234.5 seconds prints as "1,234.50" in an en-US culture.
                    stringBuilder.Append(Duration.TotalSeconds.ToString("N2", 
                                        CultureInfo.CurrentCulture));
                    stringBuilder.Append(" s] ");
                }

                // Final stats
                stringBuilder.Append(Description);

                // Write the entry
                AddInTrace.WriteInfo(stringBuilder.ToString());
            }
            catch (Exception exception)
            {
                AddInTrace.WriteException(exception);
            }
        }
  #endregion

  public void BeginAopTrace(DateTime beginTime, 
                            int threadId, 
                            int callLevel, 
                            string typeFunction,
                            TimeSpan preprocessTime,
                            TimeSpan serviceProcessTime,
                            TimeSpan postProcessTime,
                            TimeSpan tripTime,
                            float availableRam, 
                            float availableCpu, 
                            string operatingSystem, 
                            string officeVersion,
                            int documentSize,
                            int citationCount,
                            int signalCount,
                            int entityCount)
    {
        try
        {
            if (Enabled)
            {
                AddInTrace.WriteInfo(string.Join(", ", "AOP begin", beginTime, threadId, callLevel, typeFunction,
                    preprocessTime, serviceProcessTime, postProcessTime, tripTime, availableRam, availableCpu,
                    operatingSystem, officeVersion, documentSize, citationCount, signalCount, entityCount));
            }
        }
        catch (Exception exception)
        {
            AddInTrace.WriteException(exception);
        }
    }

  public void EndAopTrace(DateTime endTime, 
                          int threadId, 
                          int callLevel, 
                          string typeFunction,
                          TimeSpan preprocessTime,
                          TimeSpan serviceProcessTime,
                          TimeSpan postProcessTime,
                          TimeSpan tripTime,
                          float availableRam, 
                          float availableCpu, 
                          string operatingSystem, 
                          string officeVersion,
                          int documentSize,
                          int citationCount,
                          int signalCount,
                          int entityCount,
                          string returnValue)
  {
      try
      {
          if (Enabled)
          {
              AddInTrace.WriteInfo(string.Join(", ", "AOP end", endTime, threadId, callLevel, typeFunction,
                  preprocessTime, serviceProcessTime, postProcessTime, tripTime, availableRam, availableCpu,
                  operatingSystem, officeVersion, documentSize, citationCount, signalCount, entityCount, returnValue));
          }
      }
      catch (Exception exception)
      {
          AddInTrace.WriteException(exception);
      }
  }
}
}
