using System;

namespace PrideZa.License.Tools;

/// <summary>
/// Provider of current time.
/// </summary>
internal class TimeProvider : ITimeProvider
{
	/// <summary>
	/// Gets the current time in UTC.
	/// </summary>
	public DateTime UtcNow => DateTime.UtcNow;
}
