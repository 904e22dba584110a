using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>A vertex of a mesh: its id and index in the mesh and its position.</summary>
	public interface IVertex
	{
		int Id { get; set; }

		int Index { get; set; }

		Point3D Point { get; set; }

		double X { get; }

		double Y { get; }

		double Z { get; }
	}
}
