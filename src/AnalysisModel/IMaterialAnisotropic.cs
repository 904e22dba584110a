using System;

namespace AnalysisModel
{
	/// <summary>An anisotropic material of the finite element model.</summary>
	public interface IMaterialAnisotropic : ICloneable
	{
	}
}
