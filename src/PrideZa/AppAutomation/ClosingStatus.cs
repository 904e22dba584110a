using System;

namespace PrideZa.AppAutomation
{
	/// <summary>What closing a module takes; no flag set means it can close at once.</summary>
	[Flags]
	public enum ClosingStatus
	{
		ConfirmNeeded = 1,
	}
}
