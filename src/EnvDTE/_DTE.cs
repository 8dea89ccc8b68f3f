using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace EnvDTE
{
    /// <summary>
    /// The DTE object is the root object of the Visual Studio automation object model. 
    /// </summary>
    [ComImport, Guid("04A72314-32E9-48E2-9B87-A63603454F3E"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeIdentifier("04A72314-32E9-48E2-9B87-A63603454F3E", "EnvDTE._DTE"), DefaultMember("Name")]
    
    public interface _DTE
    {
        /// <summary>
        /// Gets a name that represents the object.
        /// </summary>
        [DispId(0)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0)] get; }
   }
}
