/*
 * Tests run the library's timers, method logger, coded exception and context-bound sink, then read
 * back the trace lines these write and check their exact text. Each test instance adds its own
 * TextWriterTraceListener to the process-wide Trace.Listeners and removes it on Dispose. Tests run
 * one at a time because the listeners and the "AddInTrace" switch are shared by the whole process,
 * and one test changes the switch level through reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telbeno.Zalsatia.Logger.Tests
{
    /// <summary>
    /// [Security] puts the SecurityAspect sink in front of each new instance, so an exception
    /// thrown by Fail is written to the log before the caller gets it.
    /// </summary>
    [Security]
    public class SecuredService : ContextBoundObject
    {
        public int Twice(int value)
        {
            return value * 2;
        }

        public void Fail()
        {
            throw new AddInApplicationException(AddInExceptionCode.ActionNotAllowed, "not allowed here");
        }
    }

    /// <summary>
    /// Each test reads the lines that the library writes to the trace listener it adds; the
    /// "AddInTrace" switch is set to Verbose by App.config.
    /// </summary>
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each writer holds only the lines of one
        /// test.
        /// </summary>
        private readonly StringWriter m_Writer = new StringWriter();
        private readonly TextWriterTraceListener m_Listener;

        public LoggerTests()
        {
            m_Listener = new TextWriterTraceListener(m_Writer);
            Trace.Listeners.Add(m_Listener);
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(m_Listener);
        }

        private string[] Lines()
        {
            // The listener is flushed before reading, and empty entries are dropped so the
            // trailing newline does not count as a line.
            m_Listener.Flush();
            return m_Writer.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void NestedScopeTimersWriteIndentedMatchingLines()
        {
            long outerId, innerId;
            using (ScopeTimer outer = new ScopeTimer("outer"))
            {
                outerId = outer.Id;
                using (ScopeTimer inner = new ScopeTimer("inner"))
                {
                    innerId = inner.Id;
                }
            }

            string[] lines = Lines();
            Assert.Equal(4, lines.Length);
            // One leading space and one letter per nesting level, A for the outer and B for the
            // inner; the end lines add the elapsed seconds with two decimals.
            Assert.Equal(" ==> A." + outerId + "          outer", lines[0]);
            Assert.Equal("  ==> B." + innerId + "          inner", lines[1]);
            Assert.Matches(@"^  <== B\." + innerId + @" \[\d+\.\d\d s\] inner$", lines[2]);
            Assert.Matches(@"^ <== A\." + outerId + @" \[\d+\.\d\d s\] outer$", lines[3]);
        }

        [Fact]
        public void ScopeTimerLevelsComeBackWhateverEndsTheTimer()
        {
            ScopeTimer disposedElsewhere = new ScopeTimer("disposed on another thread");
            Thread thread = new Thread(disposedElsewhere.Dispose);
            thread.Start();
            thread.Join();

            TraceSwitch traceSwitch = (TraceSwitch)typeof(AddInTrace)
                .GetField("Switch", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Switch is internal, so it is reached through reflection; with the level Off, the
            // next timer starts untraced.
            traceSwitch.Level = TraceLevel.Off;
            ScopeTimer startedUntraced = new ScopeTimer("started untraced");
            traceSwitch.Level = TraceLevel.Verbose;
            startedUntraced.Dispose();

            using (new ScopeTimer("next"))
            {
            }

            string[] lines = Lines();
            Assert.StartsWith(" ==> A.", lines[2]);
            // Four lines means the untraced timer wrote no end line even though the switch was
            // back at Verbose when it ended, and lines[2] at level A means neither odd timer left
            // the level raised.
            Assert.Equal(4, lines.Length);
        }

        [Fact]
        public void ScopeTimerLevelsSurviveOtherThreadsGrowingTheLevelArray()
        {
            // The listener is left out while thousands of timers run; only the timer made
            // afterwards is checked.
            Trace.Listeners.Remove(m_Listener);
            Thread starter = new Thread(() =>
            {
                // Each of 2000 short-lived threads makes and ends one timer while this thread
                // keeps doing the same, and afterwards this thread must still start at level A.
                for (int count = 0; count < 2000; count++)
                {
                    Thread thread = new Thread(() => new ScopeTimer("new thread").Dispose());
                    thread.Start();
                    thread.Join();
                }
            });
            starter.Start();
            while (starter.IsAlive)
            {
                new ScopeTimer("this thread").Dispose();
            }
            Trace.Listeners.Add(m_Listener);

            using (new ScopeTimer("next"))
            {
            }

            Assert.StartsWith(" ==> A.", Lines()[0]);
        }

        [Fact]
        public void ScopesDeeperThanLevelZKeepItsIndentAndLetter()
        {
            Stack<ScopeTimer> timers = new Stack<ScopeTimer>();
            // Letters A to Z cover 26 levels; the 27th timer is expected to keep Z and its indent
            // of 26 spaces, which is why lines[25], lines[26] and lines[27] all show Z.
            for (int level = 0; level < 27; level++)
            {
                timers.Push(new ScopeTimer("deep"));
            }
            while (timers.Count > 0)
            {
                timers.Pop().Dispose();
            }

            string[] lines = Lines();
            Assert.StartsWith(new string(' ', 26) + "==> Z.", lines[25]);
            Assert.StartsWith(new string(' ', 26) + "==> Z.", lines[26]);
            Assert.StartsWith(new string(' ', 26) + "<== Z.", lines[27]);
        }

        [Fact]
        public void FunctionTimersLabelTheCallingMethod()
        {
            using (new FunctionTimer())
            {
            }
            using (new FunctionTimer((uint)TraceLevel.Info))
            {
            }

            // The switch is at Verbose (4), so the Info-level timer writes too, and its start line
            // is lines[2].
            string[] lines = Lines();
            // The parameterless timer is expected to end with the full type and method name, while
            // the Info-level one ends with the file name and the method.
            Assert.EndsWith(" Telbeno.Zalsatia.Logger.Tests.LoggerTests.FunctionTimersLabelTheCallingMethod()", lines[0]);
            Assert.EndsWith("LoggerTests.cs - FunctionTimersLabelTheCallingMethod()", lines[2]);
        }

        [Fact]
        public void TimerAboveTheSwitchLevelWritesNothing()
        {
            // Level 5 is above Verbose (4), so Enabled is false and no line is written.
            using (new ScopeTimer(5u, "too detailed"))
            {
            }

            Assert.Empty(Lines());
        }

        [Fact]
        public void MethodEntryLoggerWritesEntryThenOneExit()
        {
            MethodEntryLogger logger;
            using (logger = new MethodEntryLogger())
            {
                Trace.WriteLine("body");
            }
            // A second Dispose must not write a second exit line, so three lines are expected.
            logger.Dispose();

            string[] lines = Lines();
            Assert.Equal(3, lines.Length);
            Assert.StartsWith(" ==> MethodEntryLoggerWritesEntryThenOneExit ", lines[0]);
            Assert.EndsWith("LoggerTests.cs", lines[0]);
            Assert.Equal("body", lines[1]);
            Assert.StartsWith(" <== MethodEntryLoggerWritesEntryThenOneExit ", lines[2]);
        }

        [Fact]
        public void ExceptionCodeIsCaughtAndSurvivesSerialization()
        {
            AddInApplicationException caught = null;
            try
            {
                throw new AddInApplicationException(AddInExceptionCode.DuplicateObjFound, "duplicate");
            }
            catch (AddInApplicationException exception) when (exception.ExceptionCode == AddInExceptionCode.DuplicateObjFound)
            {
                caught = exception;
            }

            // The round trip through BinaryFormatter shows that ExceptionCode is kept when the
            // exception is serialized.
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, caught);
            stream.Position = 0;
            AddInApplicationException copy = (AddInApplicationException)formatter.Deserialize(stream);

            Assert.Equal(AddInExceptionCode.DuplicateObjFound, copy.ExceptionCode);
            Assert.Equal("duplicate", copy.Message);
        }

        [Fact]
        public void SecuredObjectCallsPassThroughTheSink()
        {
            SecuredService service = new SecuredService();

            Assert.Equal(42, service.Twice(21));
            // A call that succeeds writes nothing, since the sink writes only when the reply
            // carries an exception.
            Assert.Empty(Lines());

            AddInApplicationException exception = Assert.Throws<AddInApplicationException>(() => service.Fail());
            Assert.Equal(AddInExceptionCode.ActionNotAllowed, exception.ExceptionCode);
            // WriteException writes exception.ToString(), which begins with the type name followed
            // by the message.
            Assert.Contains(Lines(), line => line.Contains("AddInApplicationException: not allowed here"));
        }

        [Fact]
        public void AopTraceLinesCarryTheValuesHandedIn()
        {
            DateTime time = new DateTime(2026, 12, 13, 10, 30, 0);
            TimeSpan second = TimeSpan.FromSeconds(1);
            using (ScopeTimer timer = new ScopeTimer("service"))
            {
                timer.BeginAopTrace(time, 7, 2, "Lookup", second, second, second, second, 1.5f, 0.25f,
                                    "Linux", "Office", 100, 3, 4, 5);
                timer.EndAopTrace(time, 7, 2, "Lookup", second, second, second, second, 1.5f, 0.25f,
                                  "Linux", "Office", 100, 3, 4, 5, "found");
            }

            string[] lines = Lines();
            // string.Join formats each value with the current culture, so the expected text
            // matches the culture the test runs in; lines[1] and lines[2] fall between the timer's
            // own start and end lines.
            string values = string.Join(", ", time, 7, 2, "Lookup", second, second, second, second, 1.5f, 0.25f,
                                        "Linux", "Office", 100, 3, 4, 5);
            Assert.Equal("AOP begin, " + values, lines[1]);
            Assert.Equal("AOP end, " + values + ", found", lines[2]);
        }
    }
}
