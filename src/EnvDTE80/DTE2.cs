using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace EnvDTE80
{
	/// <summary>
	/// DTE2 is the root object in the Visual Studio automation object model. 
	/// </summary>
	[ComImport, Guid("2EE1E9FA-0AFE-4348-A89F-ED9CB45C99CF"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeIdentifier("2EE1E9FA-0AFE-4348-A89F-ED9CB45C99CF", "EnvDTE80.DTE2"), DefaultMember("Name")]
	
	public interface DTE2 : EnvDTE._DTE
	{
		/// <summary>
		/// Gets a name that represents the object.
		/// </summary>
		[DispId(0)]
		new string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0)] get; }

		/// <summary>
		/// Gets the Debugger object.
		/// </summary>
		[DispId(244)]
		EnvDTE.Debugger Debugger { [return: MarshalAs(UnmanagedType.Interface)] [DispId(244)] get; }
	}
}
