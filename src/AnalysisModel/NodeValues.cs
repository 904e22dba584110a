using System;

namespace AnalysisModel
{
	/// <summary>The three components of a nodal force or moment.</summary>
	[Serializable]
	public class NodeValues
	{
		public double Value0 { get; set; }

		public double Value1 { get; set; }

		public double Value2 { get; set; }
	}
}
