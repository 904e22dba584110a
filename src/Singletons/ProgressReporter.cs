/*
 * Extension that forwards a progress message and delta to a callback only when one is given and
 * progress is not synchronous.
 */
using SyneLin.DRDesign;
using SyneLin.Common;

namespace Singletons
{
	static class ProgressReporter
	{ 
		public static void ReportProgress(this IWsCallback callback, ConcurentProgressInfo progress, string message, double delta = 0)
		{ 
			if (callback != null)
			{
				if (! progress.IsSynchronous)
				{
					callback.RaiseProgress(delta, message);
				}
			}
		}
	}
}
