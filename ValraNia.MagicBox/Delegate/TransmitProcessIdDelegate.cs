/*
 * Defines a void callback taking one int argument named processId.
 */
using System;

namespace ValraNia.MagicBox.Delegate
{
	public delegate void TransmitProcessIdDelegate(int processId);
}
