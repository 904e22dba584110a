using System;

namespace PrideZa.SharedSettings.UI.Exceptions
{
	/// <summary>
	/// The settings menu has no option for the code asked for.
	/// </summary>
	public class CodeNotFoundException : Exception
	{
	}
}
