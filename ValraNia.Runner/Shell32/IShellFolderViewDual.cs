using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Shell32
{
	/// <summary>
	/// <para>Represents the view of a Shell folder; base of IShellFolderViewDual2.</para>
	/// </summary>
	[ComImport]
	[Guid("E7A1AF80-4D96-11CF-960C-0080C7F4EE85")]
	[TypeIdentifier]
	public interface IShellFolderViewDual
	{
	}
}
