using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>A node of the finite element model: a point with its id.</summary>
	public interface INode : IPoint3D
	{
		int Id { get; set; }
	}
}
