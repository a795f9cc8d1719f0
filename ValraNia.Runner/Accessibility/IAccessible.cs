using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Microsoft.Win32;

namespace Accessibility
{
	/// <summary>
	/// <para>Provides information about, and access to UI elements.</para>
	/// </summary>
	/// <remarks>
	/// <para>MSAA lets AccessibleObject instances expose child objects through respective interface. Child objects do not support the IAccessible interface if they are simple elements (such as thread boxes, or static items). The MSAA specification distinguishes three types of child objects:</para>
	/// <list type="bullet">
	/// <item><para>A child ID represents a child that does not have his own IAccessible interface; it does not have identifiable properties and cannot hold any child object. For example, list items in a list box or static items in a thread box are child IDs, which means that a the List or ToolBar AccessibleObject in your application  must expose them.</para></item>
	/// <item><para>A simple element is a simple, visible element that represents a user interface (UI) element. Like a child ID, a simple element is not part of the standard UI, is not itself an accessible object, and therefore does not support the IAccessible interface.</para></item>
	/// <item><para>An accessible object is any custom UI element that supports the IAccessible interface. This means that the parent object exposes the child's IAccessible interface through its IEnumVariant interface. In accessibility applications, the child's IAccessible refers an AccessibleObject instance.</para></item>
	/// </list>
	/// <para>An application is not required to implement an IAccessible interface for child objects that are child IDs or simple elements.</para>
	/// <para>Clients access an object's child objects (simple elements, IDs, or accessible objects) through the methods or properties of the parent AccessibleObject instance.</para>
	/// </remarks>
	[ComImport]
	[Guid("618736E0-3C3D-11CF-810C-00AA00389B71")]
	[TypeIdentifier]
	public interface IAccessible
	{
		/// <summary>
		/// <para>Gets the number of child UI elements that belong to this UI element.</para>
		/// </summary>
		/// <returns>
		/// <para>The number of child UI elements. If the element has no child UI elements (that is, it has no distinct identity other than its behavior), the value is the number zero (CHILDID_SELF).</para>
		/// </returns>
		[DispId(-5001)]
		int accChildCount { [return : MarshalAs(UnmanagedType.I4)]
		[DispId(-5001)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get; }

		/// <summary>
		/// <para>Gets or sets the name of the specified UI element.</para>
		/// </summary>
		/// <returns>
		/// <para>The name of the object or the string "#error" if an error occurs while processing this request.</para>
		/// </returns>
		[IndexerName("accName")]
		[DispId(-5003)]
		string this[[Optional] [MarshalAs(UnmanagedType.Struct)] [In] object varChild] { [return : MarshalAs(UnmanagedType.BStr)]
		[DispId(-5003)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(-5003)]
		[param : In]
		[param : MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		set; }

		/// <summary>
		/// <para>Gets a string that represents the value of a UI element.</para>
		/// </summary>
		/// <param name="varChild"><para>Variant that specifies the child to be queried. Pass CHILDID_SELF to get the value for the object or its certain child objects.</para></param>
		/// <returns>
		/// <para>The value of the given object or the string "#error" if an error occurs while processing this request.</para>
		/// </returns>
		[DispId(-5004)]
		[return : MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		string get_accValue([Optional] [MarshalAs(UnmanagedType.Struct)] [In] object varChild);

		/// <summary>
		/// <para>Gets a string that describes the visual appearance of the specified UI element. Descriptions are primarily provided for elements such as icons, that are used to convey information.</para>
		/// </summary>
		/// <param name="varChild"><para>Variant that specifies the child to be queried. Pass in CHILDID_SELF to get the description of the object or its certain child objects.</para></param>
		/// <returns>
		/// <para>The description of the object or the string "#error" if an error occurs while processing this request.</para>
		/// </returns>
		[DispId(-5005)]
		[return : MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		string get_accDescription([Optional] [MarshalAs(UnmanagedType.Struct)] [In] object varChild);

		/// <summary>
		/// <para>Gets the current state of the specified object. States may be combined.</para>
		/// </summary>
		/// <param name="varChild"><para>Variant that specifies the child to be queried. Pass in CHILDID_SELF to get the state of the object or its certain child objects.</para></param>
		/// <returns>
		/// <para>The current state of the object, which may be a combination of multiple states or an error state.</para>
		/// </returns>
		[DispId(-5007)]
		[return : MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		object get_accState([Optional] [MarshalAs(UnmanagedType.Struct)] [In] object varChild);

		/// <summary>
		/// <para>Gets the location of the specified object on the screen, in screen coordinates.</para>
		/// </summary>
		/// <param name="pxLeft"><para>Receives the x-coordinate of the bounding rectangle, in screen coordinates. The left edge of the bounding rectangle.</para></param>
		/// <param name="pyTop"><para>Receives the y-coordinate of the bounding rectangle, in screen coordinates. The top edge of the bounding rectangle.</para></param>
		/// <param name="pcxWidth"><para>Receives the width of the bounding rectangle, in screen coordinates.</para></param>
		/// <param name="pcyHeight"><para>Receives the height of the bounding rectangle, in screen coordinates.</para></param>
		/// <param name="varChild"><para>Variant that specifies the child to be queried. Pass in CHILDID_SELF to get the location of the object or its certain child objects.</para></param>
		[DispId(-5015)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void accLocation(out int pxLeft, out int pyTop, out int pcxWidth, out int pcyHeight, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object varChild);

		/// <summary>
		/// Shares DispId -5004 with get_accValue, as the setter of the same accValue property.
		/// </summary>
		[DispId(-5004)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		void set_accValue([Optional] [MarshalAs(UnmanagedType.Struct)] [In] object varChild, [In] [MarshalAs(UnmanagedType.BStr)] string pszValue);
	}
}
