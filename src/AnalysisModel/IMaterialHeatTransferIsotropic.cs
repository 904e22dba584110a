using System;

namespace AnalysisModel
{
	/// <summary>An isotropic material of a heat transfer analysis.</summary>
	public interface IMaterialHeatTransferIsotropic : ICloneable
	{
	}
}
