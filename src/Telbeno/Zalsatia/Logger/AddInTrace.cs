using System;
using System.Diagnostics;

namespace Telbeno.Zalsatia.Logger
{
    /// <summary>
    /// The log of the add-in. Every line goes through <see cref="Trace" />, so it reaches the
    /// trace listeners that the host application's .config names; the "AddInTrace" switch there
    /// sets the level, and without that switch nothing is written.
    /// </summary>
    public static class AddInTrace
    {
        /// <summary>The level of the log, read from the "AddInTrace" switch of the host's .config.</summary>
        internal static readonly TraceSwitch Switch = new TraceSwitch("AddInTrace", "Trace level of the add-in.");

        /// <summary>
        /// Writes the message as one line at Info and above.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void WriteInfo(string message)
        {
            Trace.WriteLineIf(Switch.TraceInfo, message);
        }

        /// <summary>
        /// Writes the exception, with its stack trace, at Error and above.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public static void WriteException(Exception exception)
        {
            Trace.WriteLineIf(Switch.TraceError, exception.ToString());
        }

        /// <summary>
        /// Writes the entry line of a method at Verbose.
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="sourceFilePath">The source file path.</param>
        /// <param name="nameWidth">The width that the method name is padded to.</param>
        public static void LogMethodEntry(string methodName, string sourceFilePath, int nameWidth)
        {
            Trace.WriteLineIf(Switch.TraceVerbose, " ==> " + methodName.PadRight(nameWidth) + " " + sourceFilePath);
        }

        /// <summary>
        /// Writes the exit line of a method at Verbose.
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="sourceFilePath">The source file path.</param>
        public static void LogMethodExit(string methodName, string sourceFilePath)
        {
            Trace.WriteLineIf(Switch.TraceVerbose, " <== " + methodName + " " + sourceFilePath);
        }
    }
}
