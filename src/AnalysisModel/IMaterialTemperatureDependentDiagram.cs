using System;

namespace AnalysisModel
{
	/// <summary>A stress-strain diagram of a material that depends on temperature.</summary>
	public interface IMaterialTemperatureDependentDiagram : ICloneable
	{
	}
}
