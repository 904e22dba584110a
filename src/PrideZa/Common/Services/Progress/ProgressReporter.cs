using PrideZa.Common.Models;

namespace PrideZa.Common.Services.Progress
{
	/// <summary>Keeps the progress reported last.</summary>
	public class ProgressReporter : IProgressReporter
	{
		public ProgressChangeItem Current { get; private set; }

		public void Report(ProgressChangeItem value) => Current = value;
	}
}
