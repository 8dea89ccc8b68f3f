using System;
using System.Runtime.CompilerServices;

namespace Telbeno.Zalsatia.Logger
{

    /// <summary>
    /// A scope based method tracer to be used inside using to implicitly log the
    /// entry and the exit of a method.
    /// </summary>
    public class MethodEntryLogger : IDisposable
    {

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="MethodEntryLogger" /> class.
      /// </summary>
      /// <param name="memberName">Name of the member.</param>
      /// <param name="sourceFilePath">The source file path.</param>
      public MethodEntryLogger([CallerMemberName] string memberName = "", 
                               [CallerFilePath] string  sourceFilePath = "")
      {

        // Save our method and file name
        _methodname = memberName;
        _methodfile = sourceFilePath;

        // The entry line is written in the constructor, so inside a using block it appears before
        // the block body runs.
        AddInTrace.LogMethodEntry(_methodname, _methodfile, 25);
      }

      /// <summary>
      /// Finalizes an instance of the <see cref="MethodEntryLogger" /> class.
      /// </summary>
      /// <remarks>
      /// This destructor method implements the canonical pattern for object finalization.
      /// Like the Disposable pattern, finalization is not guaranteed to run because of the
      /// GC architecture selected by CLR.
      /// </remarks>
      ~MethodEntryLogger()
      {

          // This runs only when Dispose was never called, so the exit line is then written at
          // collection time on the finalizer thread rather than at the end of the scope.
          this.Dispose(false);
      }

      #endregion 

      #region Implementation of IDisposable

      /// <summary>
      /// Performs application-defined tasks associated with freeing, releasing, or 
      /// resetting unmanaged resources.
      /// </summary>
      /// <remarks>
      /// This method implements the canonical pattern for IDisposable interface.
      /// This method cannot fail. Any underlying exception is written to the log file.
      /// </remarks>
      public void Dispose()
      {

        try
        {

          Dispose(true);

          // This runs only after Dispose(true) returns without throwing, so a disposed tracer is
          // not finalized and cannot log its exit a second time.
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
      /// <summary>The method name we are tracing</summary>
      private string _methodname = string.Empty;
      /// <summary>The source file of the method we are tracing</summary>
      private string _methodfile = string.Empty;
      /// <summary>
      /// Disposes the specified disposing.
      /// </summary>
      /// <param name="disposing">if set to <c>true</c> [disposing].</param>
      protected virtual void Dispose(Boolean disposing)
      {

        try
        {
          // The guard writes the exit line at most once, however often Dispose or the finalizer
          // runs.
          if (!m_Disposed)
          {

              AddInTrace.LogMethodExit(_methodname, _methodfile);

              // The flag is set only after the exit is logged, so if logging throws, a later
              // Dispose call tries again.
              m_Disposed = true;

          }

        }
        catch (Exception exception)
        {
          AddInTrace.WriteException(exception);
        }
      }


      #endregion
   }
}
