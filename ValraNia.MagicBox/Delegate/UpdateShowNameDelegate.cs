/*
 * Defines a void callback taking one string argument named newName.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ValraNia.MagicBox.Delegate
{
	public delegate void UpdateShowNameDelegate(string newName);
}
