using System;

namespace AnalysisModel
{
	/// <summary>The time-dependent behaviour of concrete in a construction stage.</summary>
	public interface IMaterialNonlinearityConcreteMatS8 : ICloneable
	{
		int MaterialId { get; set; }
	}
}
