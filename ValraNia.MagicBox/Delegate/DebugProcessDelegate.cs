/*
 * Defines a void callback signature that takes a single string argument.
 */
using System;

namespace ValraNia.MagicBox.Delegate
{
	public delegate void DebugProcessDelegate(string processWord);
}
