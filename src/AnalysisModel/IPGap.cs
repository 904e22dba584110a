using System;

namespace AnalysisModel
{
	/// <summary>The property of gap (contact) elements.</summary>
	public interface IPGap : ICloneable
	{
	}
}
