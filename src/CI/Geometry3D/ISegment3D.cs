namespace CI.Geometry3D
{
	/// <summary>A segment of a 3D polyline.</summary>
	public interface ISegment3D
	{
		IPoint3D StartPoint { get; set; }

		IPoint3D EndPoint { get; set; }
	}
}
