using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>The 3D geometry of a single bar (or of one of its pieces).</summary>
	public interface IRebarSingleGeometry
	{
		/// <summary>The line of the bar in 3D, hooks and bends included.</summary>
		IPolyLine3D GetRebarTransGeo3D();
	}
}
