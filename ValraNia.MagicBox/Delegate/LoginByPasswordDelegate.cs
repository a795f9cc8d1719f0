/*
 * Defines a void callback signature taking one LoginResponseModel instance as data.
 */
using System;
using ValraNia.Models;

namespace ValraNia.MagicBox.Delegate
{
	public delegate void LoginByPasswordDelegate(LoginResponseModel resData);
}
