using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace Shell32
{
	/// <summary>
	/// <para>The FolderItem object represents a file system folder.</para>
	/// </summary>
	[ComImport]
	[DefaultMember("Name")]
	[TypeIdentifier]
	[Guid("FAC32C80-CBE4-11CE-8350-444553540000")]
	public interface FolderItem
	{
		/// <summary>
		/// <para>If set on a FolderItem value that is not a link, renames the file or the folder represented by that value. Do not apply on a Folder object obtained from <tok name="Folder"/>.NewFolder.</para><para>Note If text causes the pathname of the file be too long (greater than 260 characters), no action is taken and the method returns <tok name="S_FALSE" /> for Visual C++ and 0 for Visual Basic. Similarly, if you attempt to rename to a name that already exists, no action is taken and the method returns <tok name="S_FALSE" /> for Visual C++ and 0 for Visual Basic.</para>
		/// <para>If set on a FolderItem value that is not a link and there is of a type of object to load is recognized, loads a value of text in to the FolderItem. Applies to the Title for a FolderItem.</para>
		/// </summary>
		[DispId(0)]
		string Name { [DispId(0)]
		[return : MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(0)]
		[param : In]
		[param : MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		set; }

		/// <summary>
		/// <para>Gets the fully qualified path for the specified file or folder.</para>
		/// </summary>
		/// <returns>A value that represents the path to the file or folder that is referenced by the folder item.</returns>
		[DispId(1610743812)]
		string Path { [DispId(1610743812)]
		[return : MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get; }
	}
}
