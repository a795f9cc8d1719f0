using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace Shell32
{
	/// <summary>
	/// <para>Represents the view of a Shell folder.</para>
	/// </summary>
	[ComImport]
	[Guid("31C147B6-0ADE-4A3C-B514-DDF932EF6D17")]
	[TypeIdentifier]
	public interface IShellFolderViewDual2 : IShellFolderViewDual
	{
		/// <summary>
		/// <para>Returns a FolderItems object that represents the selected items in the view.</para>
		/// </summary>
		/// <returns>The currently selected folder items.</returns>
		[DispId(1610743811)]
		[return : MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		FolderItems SelectedItems();
	}
}
