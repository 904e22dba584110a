using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using Media3D = System.Windows.Media.Media3D;

namespace PrideZa.OpenModelLink
{
	/// <summary>
	/// One connection of an open model gathered for the connection project: its members, plates,
	/// bolts, anchors and welds, the box around it and the operation ids given to its parts.
	/// </summary>
	internal class ConnectionDescriptor
	{
		public string Name { get; set; }

		public OpenModel OpenModel { get; set; }

		/// <summary>Index of the connection in the open model.</summary>
		public int OpenModelIndex { get; set; }

		public ConnectionPoint ConnectionPoint { get; set; }

		public bool ImportRecommendedWelds { get; set; }

		public Point3D MainConnectionPoint { get; set; }

		public BoundingBox3D ConnectionBoundingBox { get; } = new BoundingBox3D();

		public List<BeamDescriptor> Beams { get; } = new List<BeamDescriptor>();

		public List<BeamDescriptor> AddedBeams { get; } = new List<BeamDescriptor>();

		public List<BeamDescriptor> NegativeObjects { get; } = new List<BeamDescriptor>();

		public List<PlateDescriptor> Plates { get; } = new List<PlateDescriptor>();

		public List<FoldedPlateDescriptor> FoldedPlates { get; } = new List<FoldedPlateDescriptor>();

		public List<BoltGrid> Bolts { get; } = new List<BoltGrid>();

		public List<AnchorDescriptor> Anchors { get; } = new List<AnchorDescriptor>();

		public List<CutBeamByBeamData> CutBeamByBeam { get; } = new List<CutBeamByBeamData>();

		public List<WeldDescriptor> WeldDescriptors { get; } = new List<WeldDescriptor>();

		/// <summary>Keys of the plate edges already welded.</summary>
		public HashSet<string> WeldPartsSet { get; } = new HashSet<string>();

		/// <summary>Operation id of a plate by its original id.</summary>
		public Dictionary<string, int> PltIdMap { get; } = new Dictionary<string, int>();

		/// <summary>Operation id of a member by its original id.</summary>
		public Dictionary<string, int> BeamIdMap { get; } = new Dictionary<string, int>();

		/// <summary>Every member by its operation id.</summary>
		public Dictionary<int, BeamDescriptor> AllBeamOperationIdMap { get; } = new Dictionary<int, BeamDescriptor>();

		/// <summary>The connection point; the origin while it is not known.</summary>
		public Media3D.Point3D GetConnectionPoint()
		{
			return MainConnectionPoint == null ? new Media3D.Point3D() : new Media3D.Point3D(MainConnectionPoint.X, MainConnectionPoint.Y, MainConnectionPoint.Z);
		}
	}
}
