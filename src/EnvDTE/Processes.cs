using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Reflection;

namespace EnvDTE
{
  /// <summary>
  /// The Processes collection object provides access to all the Process objects in the running process list.
  /// </summary>
  [ComImport, Guid("9F379969-5EAC-4A54-B2BC-6946CFFB56EF"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeIdentifier("9F379969-5EAC-4A54-B2BC-6946CFFB56EF", "EnvDTE.Processes"), DefaultMember("Item")]

  public interface Processes : IEnumerable
  {
    /// <summary>
    /// Returns a specific element from the collection.
    /// </summary>
    /// <param name="index">An index value that specifies the position of the element in the collection.</param>
    [DispId(0)]
    [return: MarshalAs(UnmanagedType.Interface)]
    Process Item([MarshalAs(UnmanagedType.Struct)] [In] object index);


    /// <summary>
    /// Returns an enumerator for a collection of objects.
    /// </summary>
    [DispId(-4)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    new IEnumerator GetEnumerator();
  }
}
