/*
 * Defines a callback signature with no parameters and no return value.
 */
using System;

namespace ValraNia.MagicBox.Delegate
{
    public delegate void LogoutDelegate();
}
