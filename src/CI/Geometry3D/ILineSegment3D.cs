namespace CI.Geometry3D
{
	/// <summary>A straight segment in 3D.</summary>
	public interface ILineSegment3D : ISegment3D
	{
	}
}
