/*
 * Declares a parameterless, void-returning callback type for methods or lambdas.
 */
using System;

namespace ValraNia.MagicBox.Delegate
{
	public delegate void ReLoadTaskDelegate();
}
