using System;

namespace AnalysisModel
{
	/// <summary>The status of the solver for a model: valid when the solver finished without error.</summary>
	[Serializable]
	public class SolverStatus : ISolverStatus
	{
		public bool Finished { get; set; }

		public string Message { get; set; }

		public bool IsValid()
		{
			return Finished;
		}
	}
}
