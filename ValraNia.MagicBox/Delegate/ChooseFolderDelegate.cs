/*
 * Defines a void callback signature taking one parameterless Action argument.
 */
using System;

namespace ValraNia.MagicBox.Delegate
{
	public delegate void ChooseFolderDelegate(Action action);
}
