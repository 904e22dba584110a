using System;

namespace AnalysisModel
{
	/// <summary>A surface load of a solver load case.</summary>
	[Serializable]
	public class LoadSurface : ICloneable
	{
		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
