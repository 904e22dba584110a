using System;

namespace CI.Geometry3D
{
	/// <summary>A triangle of a surface mesh given by the indices of its three points.</summary>
	[Serializable]
	public class IndexTriangle : IIndexTriangle
	{
		public int T1 { get; set; }

		public int T2 { get; set; }

		public int T3 { get; set; }
	}
}
