/*
 * Times a scope under a label naming the calling method, and hands the label to ScopeTimer.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Reflection;




namespace Telbeno.Zalsatia.Logger {
    public class FunctionTimer : ScopeTimer {
        /// <summary>
        /// StackFrame(1) is the frame of the method that called this constructor, which gives a
        /// label such as "Ns.Type.Run()". A plain new FunctionTimer() binds here rather than to the
        /// all-optional overload, so that overload runs only when a traceLevel is passed.
        /// </summary>
        public FunctionTimer() : base(new StackFrame(1).GetMethod().ReflectedType.FullName + "." + new StackFrame(1).GetMethod().Name + "()") { }

        /// <param name="traceLevel"></param>
        /// <param name="memberName"></param>
        /// <param name="filePath"></param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [CLSCompliant(false)]
        public FunctionTimer(uint traceLevel = (uint)TraceLevel.Info,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string filePath = "") : base(traceLevel, filePath + " - " + memberName + "()") {
        }
    }

}
