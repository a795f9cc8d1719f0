/*
 * Parameterless void callback type; combined handlers run in subscription order.
 */
using System;

namespace ValraNia.MagicBox.Delegate
{
	public delegate void StopProcessDelegate();
}
