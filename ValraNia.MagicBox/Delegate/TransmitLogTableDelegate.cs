/*
 * Defines a void callback passing a System.Data DataTable reference onward.
 */
using System;
using System.Data;

namespace ValraNia.MagicBox.Delegate
{
	public delegate void TransmitLogTableDelegate(DataTable dt);
}
