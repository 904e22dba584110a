using System;

namespace AnalysisModel
{
	/// <summary>Creep of concrete in a construction stage.</summary>
	[Serializable]
	public class CreepData : ICloneable
	{
		public double ReductionFactor { get; set; }

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
