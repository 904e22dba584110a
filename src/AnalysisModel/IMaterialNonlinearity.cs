using System;

namespace AnalysisModel
{
	/// <summary>The nonlinear behaviour of a material, given by a stress-strain diagram.</summary>
	public interface IMaterialNonlinearity : ICloneable
	{
		int MaterialId { get; set; }

		int DiagramId { get; set; }
	}
}
