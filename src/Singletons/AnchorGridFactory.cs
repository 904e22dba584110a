/*
 * Builds an anchor grid for a connection id from an Advance Steel anchor pattern, converting the
 * pattern's lengths to meters. It fills a bolt assembly from the pattern's dimensions and takes
 * the grid origin and axes from the pattern's coordinate system. Connected plates and beams,
 * connection nodes and an optional isolated footing come through the shared getter and the base
 * provider's Get calls. An id that does not resolve to an anchor pattern yields null.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using PrideZa.AdvanceSteelBIMApiLinkPlugin.BimApi;
using PrideZa.BimApi;
using PrideZa.BimApiLink.Identifiers;
using System;
using System.Collections.Generic;
using Point3d = Autodesk.AdvanceSteel.Geometry.Point3d;

namespace Singletons
{
	internal class AnchorGridFactory : BimObjectProvider<IIdeaAnchorGrid>
	{
		public AnchorGridFactory(ModelClient getter) : base(getter) { }

		public override IIdeaAnchorGrid? Create(string id)
		{
			if (Getter.ConnectionService.GetConnection(id) is AnchorPattern anchorPattern)
			{
				anchorPattern.GetBoltGroups(out var objects);

				// The nominal diameter is used when positive, otherwise BoltDiameter(); both
				// washer sizes start out equal to this value.
				var anchorDiameter = UnitsConverter.ToMeters(anchorPattern.NominalBoltDiameter > 0
					? anchorPattern.NominalBoltDiameter
					: anchorPattern.BoltDiameter());

				// Each length falls back when its preferred value is not positive: anchoring
				// length to screw length, diameter from hole diameter to bolt diameter; total
				// length adds the projection to the screw length.
				var boltAssembly = new BoltAssemblyItem(anchorPattern.Handle)
				{
					Length = UnitsConverter.ToMeters(anchorPattern.ScrewLength),
					WasherWidth = anchorDiameter,
					HoleTolerance = UnitsConverter.ToMeters(anchorPattern.HoleTolerance),
					WasherLength = anchorDiameter,
					AnchoringLength = UnitsConverter.ToMeters(anchorPattern.BindingLength > 0
						? anchorPattern.BindingLength
						: anchorPattern.ScrewLength),
					TotalLength = UnitsConverter.ToMeters(anchorPattern.ScrewLength + anchorPattern.ProjectionLength),
					Standard = BoltCatalog.Current.FindAssembly(anchorPattern.Standard.ToString(), anchorPattern.ScrewLength, true),
					Diameter = UnitsConverter.ToMeters(anchorPattern.HoleDiameter > 0
						? anchorPattern.HoleDiameter
						: anchorPattern.BoltDiameter()),
					Grade = anchorPattern.Grade,
					MaterialNo = anchorPattern.Material
				};

				// With no hole or nominal diameter, both sides come from BoltDiameter() and match,
				// so the washer is widened to 1.25 times the diameter, e.g. 0.02 m becomes 0.025
				// m.
				if (Math.Abs(boltAssembly.Diameter - boltAssembly.WasherWidth) <= 1e-10)
					boltAssembly.WasherWidth = boltAssembly.Diameter * 1.25;

				if (Math.Abs(boltAssembly.Diameter - boltAssembly.WasherLength) <= 1e-10)
					boltAssembly.WasherLength = boltAssembly.Diameter * 1.25;

				anchorPattern.CS.GetCoordSystem(
					out var corner,
					out var dx,
					out var dy,
					out var dz
					);

				dy = dy.Normalized;
				dz = dz.Normalized;

				// Only the corner point is converted to meters; the axis vectors are copied as
				// they are, component by component.
				var areaOrigin = new Point3d();
				areaOrigin.x = UnitsConverter.ToMeters(corner.x);
				areaOrigin.y = UnitsConverter.ToMeters(corner.y);
				areaOrigin.z = UnitsConverter.ToMeters(corner.z);

				var coordinatesCoordSystemVector = new CoordSystemByVector();
				coordinatesCoordSystemVector.VecX = new Vector3D() { X = dx.x, Y = dx.y, Z = dx.z };
				coordinatesCoordSystemVector.VecY = new Vector3D() { X = dy.x, Y = dy.y, Z = dy.z };
				coordinatesCoordSystemVector.VecZ = new Vector3D() { X = dz.x, Y = dz.y, Z = dz.z };

				var areaDefiningPoints = new List<IIdeaObjectConnectable>();
				foreach (var obj in Getter.GetConnectedObjects(anchorPattern))
				{
					var objectId = BimIdentifierCollector.ResolveElementName(obj, null);
					// Plates and beams are resolved through Get with their element names; other
					// connected object types are left out.
					if (obj.IsKindOf(FilerObject.eObjectType.kPlate))
					{
						areaDefiningPoints.Add(Get<IIdeaPlate>(new StringIdentifier<IIdeaPlate>(objectId)));
					}
					else if (obj.IsKindOf(FilerObject.eObjectType.kBeam))
					{
						areaDefiningPoints.Add(Get<IIdeaMember1D>(new StringIdentifier<IIdeaMember1D>(objectId)));
					}
				}

				anchorPattern.GetConnectionNodes(out var nodes);
				var connectionNodes = new List<IIdeaNode>();

				foreach (var point in nodes)
				{
					// Each connection point is registered as a node by the getter, and the
					// returned identifier is resolved, keeping the order of GetConnectionNodes.
					var nodeStr = Getter.CreateNode(point);
					var node = Get<IIdeaNode>(nodeStr);
					connectionNodes.Add(node);
				}

				// Any footing other than an isolated one leaves the grid without a concrete block.
				ConcreteBlock? baseBlock = null;
				if (Getter.GetFooting(anchorPattern) is FootingIsolated footingIsolated)
				{
					var concreteBlock = new ConcreteBlock(footingIsolated.Handle)
					{
						MaterialNo = footingIsolated.Material,
						WidthX = UnitsConverter.ToMeters(footingIsolated.LengthX), //X
						WidthY = UnitsConverter.ToMeters(footingIsolated.LengthY), //Y
						Height = UnitsConverter.ToMeters(footingIsolated.Thickness)
					};

					baseBlock = concreteBlock;
				}

				// The origin is registered as a node in the same way as the connection nodes.
				var res = new AnchorGridItem(id)
				{
					AnchorType = default(AnchorType),
					ConcreteBlock3D = baseBlock,
					TCappingThickness = 0,
					OriginNo = Getter.CreateNode(areaOrigin),
					CoordinateSystem = coordinatesCoordSystemVector,
					ConnectionNodes = connectionNodes,
					ConnectedMembers = areaDefiningPoints,
					ClashingReinforcement = false,
					BoltShearCapacityType = BoltShearType.SomeBoltsHaveThreadsInShearPlane,
					BoltAssembly = boltAssembly
				};
				return res;
			}

			return null;
		}
	}
}
