/*
 * Parameterless void callback; invoking an unassigned null instance throws NullReferenceException.
 */
using System;

namespace ValraNia.MagicBox.Delegate
{
    public delegate void SucceedNoticeDelegate();
}
