using System;
using System.Runtime.InteropServices;

namespace EnvDTE
{
  /// <summary>
  /// The Debugger object is the root object of the Debugger automation model.
  /// </summary>
  [ComImport, Guid("338FB9A0-BAE5-11D2-8AD1-00C04F79E479"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeIdentifier("338FB9A0-BAE5-11D2-8AD1-00C04F79E479", "EnvDTE.Debugger")]

  public interface Debugger
  {
    /// <summary>
    /// Returns a list of processes on the computer.
    /// </summary>
    [DispId(113)]
    Processes LocalProcesses { [return: MarshalAs(UnmanagedType.Interface)] [DispId(113)] get; }
  }
}
