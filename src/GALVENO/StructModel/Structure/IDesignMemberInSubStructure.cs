using CI.Common.CheckMember;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A design member as it stands in a substructure.
	/// </summary>
	public interface IDesignMemberInSubStructure
	{
		/// <summary>
		/// Id of the member in the substructure.
		/// </summary>
		int Id { get; }

		/// <summary>
		/// The design member of the model.
		/// </summary>
		IDesignMember DesignMember { get; }

		/// <summary>
		/// Axis of the member in the substructure; null where the member takes the axes of its parts.
		/// </summary>
		IPolyLine3D Axis { get; }
	}
}
