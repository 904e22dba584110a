using System;

namespace AnalysisModel
{
	/// <summary>The dependence of a material's thermal properties on temperature.</summary>
	public interface IMaterialThermalTemperatureDependence : ICloneable
	{
	}
}
