using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Tools
{
	/// <summary>
	/// What the length calculation finds for a rigid support member: the segment data of the
	/// weld-based beam, the box of the points the support must cover, and the move applied to the
	/// support member's plate.
	/// </summary>
	public class RigidSupportMemberSizeData
	{
		public BeamSegmentLenghtData RigidSupportMemberSize { get; } = new BeamSegmentLenghtData();

		public BoundingBox3D BoundingBox { get; } = new BoundingBox3D();

		/// <summary>True when any bolt, fastener grid or plate intersection point was collected.</summary>
		public bool HandleRigidSupport { get; set; }

		public IConnectedBeam SupportMember { get; set; }

		/// <summary>Points the support member's plate is set to.</summary>
		public List<IPoint3D> PointsPlateMod { get; set; }

		/// <summary>Distance the support member moves along its plate normal.</summary>
		public double RsmForceMod { get; set; }
	}
}
