using System;

namespace AnalysisModel
{
	/// <summary>A temperature load on a one-dimensional element of a solver load case.</summary>
	public interface ITload1 : ICloneable
	{
	}
}
