namespace CI.Geometry3D
{
	/// <summary>A triangle of a surface mesh given by the indices of its three points.</summary>
	public interface IIndexTriangle
	{
		int T1 { get; set; }

		int T2 { get; set; }

		int T3 { get; set; }
	}
}
