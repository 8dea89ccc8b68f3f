/*
 * Runs each feature of the logging library once, with output going to the console. It times nested
 * scopes and functions, logs a method's entry and exit, and calls a context-bound Calculator whose
 * calls pass through the [Security] sink. It also catches a coded exception with a filter and
 * hands values to a timer's AOP trace calls. Last, it attaches the debugger object's process list
 * to a process with this program's name.
 */
using System;
using EnvDTE80;

namespace Telbeno.Zalsatia.Logger.Example
{
    /// <summary>A service of the host whose calls pass through the SecurityAspect sink.</summary>
    [Security]
    public class Calculator : ContextBoundObject
    {
        public int Add(int left, int right)
        {
            return left + right;
        }

        /// <summary>
        /// When right is 0 this throws DivideByZeroException; the sink writes it at Error and
        /// returns the reply unchanged, so the catch below still runs.
        /// </summary>
        public int Divide(int left, int right)
        {
            return left / right;
        }
    }

    /// <summary>Takes each job of the library once; the App.config sends the log to the console.</summary>
    public static class Program
    {
        public static void Main()
        {
            using (new ScopeTimer("outer scope"))
            {
                // The inner timer is disposed first, so its end line comes before the outer one's.
                using (new ScopeTimer("inner scope"))
                {
                }
            }

            using (new FunctionTimer())
            {
            }
            // Info is 3 in TraceLevel, so this timer is enabled only while the switch is at Info
            // (3) or Verbose (4).
            using (new FunctionTimer((uint)System.Diagnostics.TraceLevel.Info))
            {
            }

            using (new MethodEntryLogger())
            {
                Console.WriteLine("Inside the logged method");
            }

            Calculator calculator = new Calculator();
            Console.WriteLine("2 + 3 = " + calculator.Add(2, 3));
            try
            {
                calculator.Divide(1, 0);
            }
            catch (DivideByZeroException exception)
            {
                Console.WriteLine("The caller got: " + exception.Message);
            }

            try
            {
                // The filter lets only ObjectNotFound into the catch; any other code would
                // propagate out of Main.
                throw new AddInApplicationException(AddInExceptionCode.ObjectNotFound, "No such object");
            }
            catch (AddInApplicationException exception) when (exception.ExceptionCode == AddInExceptionCode.ObjectNotFound)
            {
                Console.WriteLine("Caught " + exception.ExceptionCode + ": " + exception.Message);
            }

            using (ScopeTimer timer = new ScopeTimer("service call"))
            {
                TimeSpan step = TimeSpan.FromMilliseconds(5);
                // Both calls take the same sixteen values; EndAopTrace adds a result string after
                // them.
                timer.BeginAopTrace(DateTime.Now, Environment.CurrentManagedThreadId, 1, "Lookup", step, step, step, step,
                                    512f, 12.5f, Environment.OSVersion.ToString(), "none", 1024, 3, 2, 1);
                timer.EndAopTrace(DateTime.Now, Environment.CurrentManagedThreadId, 1, "Lookup", step, step, step, step,
                                  512f, 12.5f, Environment.OSVersion.ToString(), "none", 1024, 3, 2, 1, "found");
            }

            // Visual Studio hands its DTE2 to the add-in; here the stand-in of stubs/ does.
            DTE2 dte = new VisualStudioStandIn.StandInDte();
            string name = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            // The match is by name alone, so the first process with this program's name is
            // attached, and break stops after it.
            foreach (EnvDTE.Process process in dte.Debugger.LocalProcesses)
            {
                if (process.Name == name)
                {
                    process.Attach();
                    break;
                }
            }
        }
    }
}
