using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace EnvDTE
{
  /// <summary>
  /// The Process object represents a running process that visual studio can debug.
  /// </summary>
  [ComImport, Guid("5C5A0070-F396-4E37-A82A-1B767E272DF9"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeIdentifier("5C5A0070-F396-4E37-A82A-1B767E272DF9", "EnvDTE.Process"), DefaultMember("Name")]

  public interface Process
  {
    /// <summary>
    /// Gets the name of the process as displayed in the Processes dialog box.
    /// </summary>
    [DispId(0)]
    string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0)] get; }
    /// <summary>
    /// Attaches the debugger to a running process.
    /// </summary>
    [DispId(1)]
    void Attach();
  }
}
