/*
 * Defines a void callback receiving the balance as a string, not number.
 */
using System;

namespace ValraNia.MagicBox.Delegate
{
	public delegate void UpdateBalanceDelegate(string balance);
}
