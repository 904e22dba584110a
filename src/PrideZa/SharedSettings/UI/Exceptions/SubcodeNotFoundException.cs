using System;

namespace PrideZa.SharedSettings.UI.Exceptions
{
	/// <summary>
	/// The code option has no sub-code option for the sub-code asked for.
	/// </summary>
	public class SubcodeNotFoundException : Exception
	{
	}
}
