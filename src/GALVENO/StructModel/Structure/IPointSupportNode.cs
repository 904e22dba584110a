using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A point support of the structure: the node it holds.</summary>
	public interface IPointSupportNode
	{
		/// <summary>Id of the support in the model.</summary>
		int Id { get; }

		/// <summary>The point the support holds.</summary>
		IPoint3D Node { get; }
	}
}
