namespace CI.Geometry3D
{
	/// <summary>
	/// Local coordinate system given by its axis vectors.
	/// </summary>
	public interface ICoordSystemByVector
	{
	}
}
