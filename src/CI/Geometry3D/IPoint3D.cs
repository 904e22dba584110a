namespace CI.Geometry3D
{
	/// <summary>A point in 3D space.</summary>
	public interface IPoint3D
	{
		double X { get; set; }

		double Y { get; set; }

		double Z { get; set; }

		/// <summary>Number of the point in its model.</summary>
		int Id { get; set; }
	}
}
