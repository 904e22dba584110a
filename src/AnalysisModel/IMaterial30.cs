using System;

namespace AnalysisModel
{
	/// <summary>A material of the finite element model given by its own solver record.</summary>
	public interface IMaterial30 : ICloneable
	{
	}
}
