/*
 * Defines a void callback taking one string argument named picValidationCode.
 */
using System;

namespace ValraNia.MagicBox.Delegate
{
	public delegate void TransmitPictureValidationCodeDelegate(string picValidationCode);
}
