using System;

namespace AnalysisModel
{
	/// <summary>The nonlinear behaviour of concrete.</summary>
	public interface IMaterialNonlinearityConcrete : ICloneable
	{
	}
}
