using System;

namespace AnalysisModel
{
	/// <summary>An initial strain in a node for one load case (e.g. a tendon's prestress).</summary>
	[Serializable]
	public class InitialStrainNode : ICloneable
	{
		public int NodeId { get; set; }

		public int LoadCaseId { get; set; }

		public double Strain { get; set; }

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
