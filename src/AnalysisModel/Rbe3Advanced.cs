using System;

namespace AnalysisModel
{
	/// <summary>An RBE3 element the connection models build with their own properties.</summary>
	[Serializable]
	public class Rbe3Advanced : Rbe3, IRbe3Advanced
	{
	}
}
