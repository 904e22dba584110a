namespace CI.Geometry3D
{
	/// <summary>A point given by its place along a line.</summary>
	public interface IPointOnLine
	{
		/// <summary>Distance from the line start as a fraction of its length.</summary>
		double RelativeDistance { get; }
	}
}
