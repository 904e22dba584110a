using System;

namespace AnalysisModel
{
	/// <summary>The load steps of a nonlinear solution for one sub-case.</summary>
	[Serializable]
	public class LSteps
	{
		public int iNPlType;
	}
}
