/*
 * Defines a void callback taking a Windows Forms FormWindowState enum value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ValraNia.MagicBox.Delegate
{
	public delegate void WindowStateDelegate(FormWindowState formWindowState);
}
