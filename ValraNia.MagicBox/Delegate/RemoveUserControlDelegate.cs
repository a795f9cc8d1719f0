/*
 * Defines a void callback receiving a Windows Forms UserControl instance.
 */
using System;
using System.Windows.Forms;

namespace ValraNia.MagicBox.Delegate
{
	public delegate void RemoveUserControlDelegate(UserControl userControl);
}
