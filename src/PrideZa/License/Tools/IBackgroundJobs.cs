using System;

namespace PrideZa.License.Tools
{
	/// <summary>The licence jobs that run in the background; disposing stops them.</summary>
	public interface IBackgroundJobs : IDisposable
	{
	}
}
