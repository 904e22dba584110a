using System;

namespace PrideZa.License.Tools
{
	/// <summary>The current time.</summary>
	public interface ITimeProvider
	{
		DateTime UtcNow { get; }
	}
}
