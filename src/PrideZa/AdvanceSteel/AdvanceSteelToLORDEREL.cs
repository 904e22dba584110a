/*
 * Converts an Advance Steel anchor pattern into an OpenModel anchor grid and attaches it to the
 * most recently added connection of the model. Advance Steel lengths in millimetres are scaled by
 * 1E-3 to metres, while direction vectors are copied unscaled. The class keeps running id
 * counters, lookup tables and caches as instance state, so one converter instance numbers anchors,
 * members and footings consistently across calls. AddAnchor needs at least one connection already
 * present in openModel.Connections, because it writes into the last entry.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Connections;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Profiles;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using PrideZa.AdvanceSteelPlugin;
using PrideZa.ConnectionChecks.AvailableObject;
using PrideZa.Diagnostics;
using PrideZa.LinkTools;
using PrideZa.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.AdvanceSteel
{
	public partial class AdvanceSteelToLORDEREL
	{
		internal const ProfileType.eCommonData DefaultProfileType = (ProfileType.eCommonData)1;

		private const double FeetPerMeter = 3.28083989501312;

		private const double MillimetreToMetreScale = 0.001;

		internal const double MillimetreToMetreFactor = 0.001;

		internal const string NumberFormat = "0.########";

		/// <summary>
		/// Post-incremented by AddAnchor, so successive anchor grids get ids 1, 2, 3 and so on for
		/// the life of this instance.
		/// </summary>
		internal int NextAnchorId = 1;

		internal int NextMemberId = 1;

		internal int BoltCounter = 1;

		private int NextSelectionId = 1;

		private int NextConnectionId = 1;

		public Dictionary<string, Point3D> myPoint3D = new Dictionary<string, Point3D>();

		public Dictionary<string, LoadCase> myLoadCases = new Dictionary<string, LoadCase>();

		public ConversionIdTable ConversionPointIdTable;

		public ConversionIdTable ConversionSelectionIdTable;

		public ConversionIdTable ConversionMemberIdTable;

		private ConversionDictionaryString crossSectionTable = new ConversionDictionaryString();

		private ConversionDictionaryString materialTable = new ConversionDictionaryString();

		private SyneLin.OpenModel.CountryCode countryCode;

		private IDictionary<string, IList<Guid>> guidLookup;

		private readonly IDictionary<string, SyneLin.OpenModel.Material.Material> MaterialCache = new Dictionary<string, SyneLin.OpenModel.Material.Material>();

		private readonly IDictionary<string, CSStParameter> CssParameterCache = new Dictionary<string, CSStParameter>();

		private readonly IDictionary<long, string> nameById = new Dictionary<long, string>();

		internal int PlateSequence = 1;

		private ConnectionDescriptor connectionDescriptor;

		internal double ZeroTolerance = 1E-09;

		internal int NextFootingId = 1;

		/// <summary>
		/// Each converter starts with its own ConnectionDescriptor; the id counters begin at 1
		/// through their initialisers.
		/// </summary>
		public AdvanceSteelToLORDEREL()
		{
			connectionDescriptor = new ConnectionDescriptor();
		}

		/// <summary>
		/// Builds the grid's sizes, local axes, anchor positions, connected part ids and optional
		/// concrete block, then appends it to the last connection's AnchorGrids.
		/// </summary>
		public void AddAnchor(OpenModel openModel, AnchorPattern anchor)
		{
			AnchorGrid anchorGrid = new AnchorGrid();
			anchorGrid.Id = NextAnchorId++;
			anchorGrid.ConnectedPartIds = new List<string>();
			anchorGrid.Diameter = anchor.GetBoltDiameter() * 1E-3;
			// Head and diagonal head both take the hole diameter when it is positive and otherwise
			// the hole width, e.g. diameter 0 and width 30 give 0.03 m.
			anchorGrid.HeadDiameter = 0.001 * ((!(anchor.GetHolesDiameter() > 0.0)) ? anchor.GetHolesWidth() : anchor.GetHolesDiameter());
			anchorGrid.DiagonalHeadDiameter = 0.001 * ((anchor.GetHolesDiameter() > 0.0) ? anchor.GetHolesDiameter() : anchor.GetHolesWidth());
			// Falls back to the bolt diameter when the washer nut diameter is not positive.
			anchorGrid.HeadHeight = 0.001 * ((anchor.GetWasherNutDiameter() > 0.0) ? anchor.GetWasherNutDiameter() : anchor.GetBoltDiameter());
			// Bore hole is the bolt diameter plus the shank diameter, e.g. 20 + 18 mm gives 0.038
			// m.
			anchorGrid.BoreHole = 0.001 * (anchor.GetBoltDiameter() + anchor.GetBoltShankDiameter());
			anchorGrid.Standard = new AnchorTitleProvider().GetMaterialAnchorTitle(anchor.GetDesignation().ToString(), anchor.GetBoltDiameter(), true);
			anchorGrid.NutThickness = 0.001 * ((anchor.GetWasherNutThickness() > 0.0) ? anchor.GetWasherNutThickness() : anchor.GetHolesWidth());
			anchorGrid.AnchorLen = anchor.GetCuttingLength() * 1E-3;
			anchorGrid.Material = anchor.GetMaterialTitle();
			anchorGrid.AnchorType = anchor.GetAnchorType();
			AnchorGrid anchorGrid2 = anchorGrid;
			// A head no wider than the shank (equal within 1E-10) is widened by 25%, so a 0.02 m
			// anchor gets a 0.025 m head.
			if (Point2D.IsEqual(anchorGrid2.Diameter, anchorGrid2.HeadDiameter, 1E-10))
			{
				anchorGrid2.HeadDiameter = anchorGrid2.Diameter * 1.25;
			}
			if (Point2D.IsEqual(anchorGrid2.Diameter, anchorGrid2.DiagonalHeadDiameter, 1E-10))
			{
				anchorGrid2.DiagonalHeadDiameter = anchorGrid2.Diameter * 1.25;
			}
			// The j width vector and height vector are negated before being copied, so AxisY and
			// AxisZ point opposite to the anchor's own coordinate system while AxisX keeps its
			// direction.
			anchor.CS.GetCoordinateSystem(out var referencePosition, out var widthVectori, out var widthVectorj, out var heightVector);
			widthVectorj = widthVectorj.Negate();
			heightVector = heightVector.Negate();
			anchorGrid.Origin = new SyneLin.OpenModel.Geometry3D.Point3D { X = referencePosition.X * 1E-3, Y = referencePosition.Y * 1E-3, Z = referencePosition.Z * 1E-3 };
			anchorGrid.AxisX = new SyneLin.OpenModel.Geometry3D.Vector3D { X = widthVectori.X, Y = widthVectori.Y, Z = widthVectori.Z };
			anchorGrid.AxisY = new SyneLin.OpenModel.Geometry3D.Vector3D { X = widthVectorj.X, Y = widthVectorj.Y, Z = widthVectorj.Z };
			anchorGrid.AxisZ = new SyneLin.OpenModel.Geometry3D.Vector3D { X = heightVector.X, Y = heightVector.Y, Z = heightVector.Z };
			anchor.GetPostionOfPoints(out var pos);
			Point3d[] array = pos;
			// Every anchor point is scaled to metres; the Positions list is created on first use
			// if it is still null.
			foreach (Point3d point3d in array)
			{
				List<Point3D> list = anchorGrid.Positions;
				if (list == null)
				{
					List<Point3D> positions;
					list = (positions = new List<Point3D>());
					anchorGrid.Positions = positions;
				}
				Point3D point3D = new Point3D();
				point3D.X = point3d.X * 1E-3;
				point3D.Y = point3d.Y * 1E-3;
				point3D.Z = point3d.Z * 1E-3;
				list.Add(point3D);
			}
			// Connected parts are identified by their handle text; a plate appends its Index, so
			// handle 1234 with index 2 becomes "12342".
			anchor.GetObjectsIds(out IEnumerable<ObjectId> objectIds, anchor.CalcPlatesOnly);
			ObjectId[] array2 = objectIds.ToArray();
			for (int i = 0; i < array2.Length; i++)
			{
				ObjectId entId = array2[i];
				FilerObject filerObject = Modeler.GetDbObjectById(entId.AsOldId());
				long handle = filerObject.Handle;
				string partName = handle.ToString();
				Plate plate = filerObject as Plate;
				if (plate != null)
				{
					handle = plate.Handle;
					partName = handle.ToString() + plate.Index;
				}
				List<string> list2 = anchorGrid.ConnectedPartIds;
				if (list2 == null)
				{
					List<string> connectedPartIds;
					list2 = (connectedPartIds = new List<string>());
					anchorGrid.ConnectedPartIds = connectedPartIds;
				}
				list2.Add(partName);
			}
			// A concrete footing is looked up only for anchors inserted by a user auto
			// construction object; if several supported objects are isolated footings, the last
			// one found is used.
			FootingIsolated footingIsolated = null;
			if (anchor.IsMemberInserted())
			{
				UserAutoConstructionObject userAutoConstructionObject = anchor.GetRefMember() as UserAutoConstructionObject;
				if (userAutoConstructionObject != null)
				{
					foreach (ObjectId otherSupportedObject in userAutoConstructionObject.GetOtherSupportedObjects())
					{
						FilerObject dbObjectById = Modeler.GetDbObjectById(otherSupportedObject);
						if (dbObjectById.GetFilerObjectType() == FilerObject.eObjectType.kFootingIsolated)
						{
							footingIsolated = (dbObjectById as FootingIsolated);
						}
					}
				}
			}
			if (footingIsolated != null)
			{
				// Footing height, width and length become the concrete block dimensions in metres,
				// with the material name taken from the material returned by GetMaterial2.
				SyneLin.OpenModel.Material.Material material = GetMaterial2(openModel, footingIsolated.GetMaterialTitle());
				ConcreteBlock concreteBlock = new ConcreteBlock();
				concreteBlock.Material = material.Name;
				concreteBlock.Height = footingIsolated.GetHeight() * 1E-3;
				concreteBlock.Width = footingIsolated.GetWidth() * 1E-3;
				concreteBlock.Lenght = footingIsolated.GetLength() * 1E-3;
				anchorGrid.ConcreteBlock = concreteBlock;
			}
			// Targets the last connection in the list, so the caller must add the connection
			// before adding its anchors; AnchorGrids is created when still null.
			List<AnchorGrid> aGrids = openModel.Connections[openModel.Connections.Count - 1].AnchorGrids;
			if (aGrids == null)
			{
				List<AnchorGrid> list4 = new List<AnchorGrid>();
				openModel.Connections[openModel.Connections.Count - 1].AnchorGrids = (aGrids = list4);
			}
			aGrids.Add(anchorGrid);
		}
	}
}
