using System;

namespace AnalysisModel
{
	/// <summary>A stress-strain diagram of a material.</summary>
	public interface IMaterialDiagram : ICloneable
	{
		int Id { get; set; }
	}
}
