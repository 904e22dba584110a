using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// One connection: its items sit in dictionaries keyed by integer identifiers. Plates, welds
	/// and connectors are kept by the factory's repository; the rest by the model itself.
	/// </summary>
	public class ConnectionModel : IConnectionModel
	{
		/// <summary>
		/// Mode of the application the models run in, set by the host at start.
		/// </summary>
		public static int ApplicationMode { get; set; }

		public IConnectionFactory Factory { get; protected set; }

		public string ActionScript { get; set; }

		public IDictionary<int, object> BeamParameters { get; } = new Dictionary<int, object>();

		public IDictionary<int, object> Parameters { get; } = new Dictionary<int, object>();

		public string Name { get; set; }

		public int NodeId { get; set; }

		public IDictionary<int, IConnectedBeam> Beams { get; } = new Dictionary<int, IConnectedBeam>();

		public IDictionary<int, IConnectionPart> Parts { get; } = new Dictionary<int, IConnectionPart>();

		public IDictionary<int, IWeld> Welds => Factory?.Repository?.Welds ?? new Dictionary<int, IWeld>();

		public IDictionary<int, IFastenerGrid> ConnectorGrids { get; } = new Dictionary<int, IFastenerGrid>();

		public IDictionary<int, IWorkPlane> WorkPlanes { get; } = new Dictionary<int, IWorkPlane>();

		public IDictionary<int, IConcreteBlock> ConcreteBlocks { get; } = new Dictionary<int, IConcreteBlock>();

		public IDictionary<int, IPlate> AllPlates => Factory?.Repository?.Plates ?? new Dictionary<int, IPlate>();

		public IDictionary<int, IConnector> AllConnectors => Factory?.Repository?.Fasteners ?? new Dictionary<int, IConnector>();

		public IDictionary<int, IDissipativeZone> DissipativeZones { get; } = new Dictionary<int, IDissipativeZone>();

		public IDictionary<int, ITemperatureComponent> TemperatureComponents { get; } = new Dictionary<int, ITemperatureComponent>();

		public IDictionary<int, ILateralTorsionalRestraintArea> LateralTorsionalRestraintAreas { get; } = new Dictionary<int, ILateralTorsionalRestraintArea>();

		public IDictionary<int, IPlateWeldClash> PlateWeldClashes { get; } = new Dictionary<int, IPlateWeldClash>();

		public void AddPart(int id, IConnectionPart part) => Parts[id] = part;

		public void AddBeamSegment(int id, IConnectedBeam beam) => Beams[id] = beam;

		public void AddWorkPlane(int id, IWorkPlane workPlane) => WorkPlanes[id] = workPlane;

		public void AddConcreteBlock(int id, IConcreteBlock block) => ConcreteBlocks[id] = block;

		public void AddDissipativeZone(int id, IDissipativeZone zone) => DissipativeZones[id] = zone;

		public void AddTemperatureComponent(int id, ITemperatureComponent temperatureCompont) => TemperatureComponents[id] = temperatureCompont;

		public IPlate GetPlate(int plateId) => AllPlates.TryGetValue(plateId, out IPlate plate) ? plate : null;

		public IConnectedBeam GetBeam(int beamId) => Beams.Values.FirstOrDefault(b => b.Id == beamId);

		public IConnectedBeam BeamByOperationId(int operationId) => Beams.Values.FirstOrDefault(b => b.OperationId == operationId);

		public IConnectedBeam GetBeamByName(string name) => Beams.Values.FirstOrDefault(b => b.Name == name);

		public IEnumerable<IConnectionPart> PartsByOperationId(int operationId) => Parts.Values.Where(p => p.OperationId == operationId);

		public IConnectionPart PartByOperationId(int id) => PartsByOperationId(id).FirstOrDefault();

		/// <summary>
		/// The part code is the part's OperationSubId.
		/// </summary>
		public IConnectionPart PartByOperationId(uint operationId, uint partCode) => PartsByOperationId((int)operationId).FirstOrDefault(p => p.OperationSubId == (int)partCode);

		public IConnectionPart GetPartByName(string name, uint partCode) => Parts.Values.FirstOrDefault(p => p.Name == name && p.OperationSubId == (int)partCode);

		/// <summary>
		/// The box of all plates; empty when there are none.
		/// </summary>
		public BoundingBox3D GetAllPartsBoundingBox()
		{
			var box = new BoundingBox3D();
			foreach (IPlate plate in AllPlates.Values)
			{
				box.Add(plate.GetBoundingBox());
			}

			return box;
		}

		/// <summary>
		/// The bearing member, or the first beam when none is marked.
		/// </summary>
		public IConnectedBeam GetMainBeamSegment() => Beams.Values.FirstOrDefault(b => b.IsBearingMember) ?? Beams.Values.FirstOrDefault();

		public IWorkPlane WorkPlaneByOperationId(int operationId) => WorkPlanes.Values.FirstOrDefault(w => w.OperationId == operationId);

		public IConcreteBlock ConcreteBlockByOperationId(int operationId) => ConcreteBlocks.Values.FirstOrDefault(c => c.OperationId == operationId);
	}
}
