using System;

namespace AnalysisModel
{
	/// <summary>A load on a one-dimensional element of a solver load case.</summary>
	public interface IPload1 : ICloneable
	{
	}
}
