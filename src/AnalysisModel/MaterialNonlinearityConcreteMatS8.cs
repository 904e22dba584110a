using System;
using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>The time-dependent behaviour of concrete in a construction stage: creep and the changed strength.</summary>
	[Serializable]
	public class MaterialNonlinearityConcreteMatS8 : IMaterialNonlinearityConcreteMatS8
	{
		public int MaterialId { get; set; }

		public double NewFcm { get; set; }

		public double NewT_0 { get; set; }

		public CreepData Creep { get; set; } = new CreepData();

		public List<double> CreepFactors { get; set; } = new List<double>();

		public virtual object Clone()
		{
			var copy = (MaterialNonlinearityConcreteMatS8)MemberwiseClone();
			copy.Creep = (CreepData)Creep.Clone();
			copy.CreepFactors = new List<double>(CreepFactors);
			return copy;
		}
	}
}
