using System;
using PrideZa.Common.Models;

namespace PrideZa.Common.Services.Progress
{
	/// <summary>Takes the progress of a long run; <see cref="Current"/> is the state reported last.</summary>
	public interface IProgressReporter : IProgress<ProgressChangeItem>
	{
		ProgressChangeItem Current { get; }
	}
}
