// Stand-in for SHDocVw (Interop.SHDocVw, Microsoft Internet Controls), the Windows shell's COM interop,
// which can't be had here. [ComImport] declarations of the interfaces with only the members the code
// uses, called through IDispatch by their DispIds, so no vtable layout is needed. Runs only on Windows.
using System.Collections;
using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// The collection of open shell windows (IShellWindows; created from the ShellWindows CLSID
    /// 9BA05972-F6A8-11CF-A442-00A0C90A8F39). Enumerating it yields the windows.
    /// </summary>
    [ComImport]
    [Guid("85CB6900-4D95-11CF-960C-0080C7F4EE85")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ShellWindows : IEnumerable
    {
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// A shell or browser window (IWebBrowser2).
    /// </summary>
    [ComImport]
    [Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface InternetExplorer
    {
        /// <summary>Path of the window's host executable, e.g. C:\Windows\explorer.exe.</summary>
        [DispId(400)]
        string FullName { [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>The window's view: for an Explorer window its IShellFolderViewDual.</summary>
        [DispId(203)]
        object Document { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
