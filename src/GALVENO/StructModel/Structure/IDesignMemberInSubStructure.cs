using System.Collections.Generic;
using CI.Common.CheckMember;
using CI.Geometry3D;
using CI.ProjectData;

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

		/// <summary>
		/// True for a rigid member (one that is not checked, only carries the connection).
		/// </summary>
		bool IsRigid { get; }

		/// <summary>
		/// True for a virtual member, which is not drawn.
		/// </summary>
		bool IsVirtual { get; }

		/// <summary>
		/// True when the member is related to a connection of the substructure.
		/// </summary>
		bool IsRelatedToConnection { get; }

		/// <summary>
		/// The member data (design settings) of the member.
		/// </summary>
		IMemberData MemberData { get; }

		/// <summary>
		/// The connection points on the member, from its start to its end.
		/// </summary>
		IList<IConnectionPoint> ConnectionPoints { get; }

		/// <summary>
		/// How the member is connected in the substructure.
		/// </summary>
		ConnectedMemberType GetMemberType();
	}
}
