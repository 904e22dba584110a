using System;

namespace AnalysisModel
{
	/// <summary>A gravity load of a solver load case.</summary>
	[Serializable]
	public class LoadGravity : ICloneable
	{
		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
