using System;

namespace Ci.UI.ViewModel
{
	/// <summary>
	/// Marks a property that automatic copying of a view model skips, so a copy does not share
	/// the referenced object with its source.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class NotForAutoCopyAttribute : Attribute
	{
	}
}
