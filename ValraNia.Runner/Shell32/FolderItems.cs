using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace Shell32
{
	/// <summary>
	/// <para>The FolderItems object represents a collection of items in a folder. This could be the set of all items, or the selected items.</para>
	/// </summary>
	[ComImport]
	[Guid("744129E0-CBE5-11CE-8350-444553540000")]
	[TypeIdentifier]
	public interface FolderItems : IEnumerable
	{
		/// <summary>
		/// <para>Gets an enumerator that iterates through the Items.</para><para>Using this method, you can iterate through the FolderItems using a For Each loop.</para>
		/// </summary>
		/// <returns>An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the FolderItems.</returns>
		[DispId(-4)]
		[return : MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new IEnumerator GetEnumerator();
	}
}
