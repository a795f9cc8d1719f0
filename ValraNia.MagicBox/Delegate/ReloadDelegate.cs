/*
 * Parameterless void callback type, not convertible to others with equal signatures.
 */
using System;

namespace ValraNia.MagicBox.Delegate
{
	public delegate void ReloadDelegate();
}
