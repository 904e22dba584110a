using System;

namespace AnalysisModel
{
	/// <summary>A gap (contact) element of the finite element model.</summary>
	public interface ICGap : ICloneable
	{
	}
}
