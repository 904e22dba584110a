/*
 * Converts Tekla geometry into OpenModel data, scaling every coordinate by 0.001 on the way in.
 * AddNodeToOpenModel and GetNode both look up nodes in openModel.Nodes. AddNodeToOpenModel adds a
 * node only when no exact match exists, while GetNode only searches and uses a rounded comparison.
 * AddFoldedPlates walks the geometry sections of each bent plate in order. Polygon sections become
 * numbered PlateData through BuildBentPlateData, and cylindrical sections become BendData that
 * link neighbouring plate numbers. Each finished folded plate is appended to the last connection
 * of the model.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using PrideZa.LinkTools;
using PrideZa.TeklaShared.Descriptors;
using Tekla.Structures.Model;
using Point3D = SyneLin.OpenModel.Geometry3D.Point3D;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		public Point3D AddNodeToOpenModel(global::Tekla.Structures.Geometry3d.Point point1, OpenModel openStructModel)
		{
			// The id key is the Tekla coordinates formatted to three decimals with invariant
			// culture, so 1500.0004 and 1500.0001 both give "1500.000". The id is drawn before the
			// lookup below, so it is drawn even when an existing node is returned.
			int idNode = ConversionPointIdTable.GetNewIdForAdd(new ContextIdObjects(
				point1.X.ToString("F3", CultureInfo.InvariantCulture),
				point1.Y.ToString("F3", CultureInfo.InvariantCulture),
				point1.Z.ToString("F3", CultureInfo.InvariantCulture)));
			// Matching uses exact double equality on the scaled values, so X = 1500 must match a
			// stored CoorX of exactly 1.5.
			Point3D nodeCheck = openStructModel.Nodes.Find(x => x.CoorX == point1.X * 0.001 && x.CoorY == point1.Y * 0.001 && x.CoorZ == point1.Z * 0.001);
			if (nodeCheck != null)
			{
				return nodeCheck;
			}

			Point3D node = new Point3D();
			node.CoorX = point1.X * 0.001;
			node.CoorY = point1.Y * 0.001;
			node.CoorZ = point1.Z * 0.001;
			node.NodeId = idNode;
			int numLabel = node.NodeId;
			node.NodeLabel = numLabel.ToString();
			openStructModel.Nodes.Add(node);
			return node;
		}

		/// <summary>
		/// Coordinates are compared after rounding to 7 decimals, so tiny floating differences
		/// still match. Returns null when no node matches.
		/// </summary>
		private Point3D GetNode(global::Tekla.Structures.Geometry3d.Point point, OpenModel openModel, int reserved = 0)
		{
			Point3D point3D =
				openModel.Nodes.FirstOrDefault(
					node =>
						Math.Round(node.CoorX, 7) == Math.Round(point.X * 0.001, 7) && Math.Round(node.CoorY, 7) == Math.Round(point.Y * 0.001, 7) && Math.Round(node.CoorZ, 7) == Math.Round(point.Z * 0.001, 7));
			if (point3D != null)
			{
				return point3D;
			}

			return null;
		}

		public static bool IsEqual(double leftValue, double rightValue, double tolerance = 1E-10)
		{
			// Two infinities of either sign, or two NaNs, count as equal, because subtracting them
			// would give NaN and fail the tolerance test.
			if (double.IsInfinity(leftValue) && double.IsInfinity(rightValue) || double.IsNaN(leftValue) && double.IsNaN(rightValue))
			{
				return true;
			}
			// For example, 1.0 and 1.0 + 5E-11 differ by 5E-11, which is within the default 1E-10,
			// so they count as equal.
			return Math.Abs(leftValue - rightValue) <= tolerance;
		}

		public void AddFoldedPlates(OpenModel openModel, ConnectionDescriptor conDescriptor)
		{
			// The counter is shared by all bent plates of the descriptor, so plate numbers keep
			// rising from one bent plate to the next.
			int numberOfPlate = 1;
			List<BentPlate>.Enumerator enumerator = conDescriptor.Plates.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					BentPlate bentPlate = enumerator.Current;
					FoldedPlateData plate = new FoldedPlateData
					{
						Role = BlockedPlateDataRoleEnum.NONE,
						Scope = PlateDataScopeEnum.MATERIAL
					};
					// Sections that are null or are neither polygons nor cylindrical surfaces are
					// skipped.
					GeometrySectionEnumerator sectionEnumerator = bentPlate.GetGeometry().GetGeometrySectionEnumerator();
					while (sectionEnumerator.MoveNext())
					{
						if (sectionEnumerator.Current != null)
						{
							if (sectionEnumerator.Current.GeometryNode is PolygonNode)
							{
								PolygonNode localNode = sectionEnumerator.Current.GeometryNode as PolygonNode;
								PlateData borderNode = BuildBentPlateData(localNode, bentPlate, openModel, numberOfPlate);
								// The counter advances only after a polygon is built, so a bend
								// that follows can refer to it as numberOfPlate - 1.
								numberOfPlate++;
								plate.Plates.Add(borderNode);
							}
							else if (sectionEnumerator.Current.GeometryNode is CylindricalSurfaceNode)
							{
								CylindricalSurfaceNode bendPlate = sectionEnumerator.Current.GeometryNode as CylindricalSurfaceNode;
								BendData bend = new BendData();
								// A bend joins the polygon just built to the next one. After plate
								// 1, numberOfPlate is 2, giving a bend from 1 to 2.
								bend.StartPlateNumber = numberOfPlate - 1;
								bend.EndPlateNumber = numberOfPlate;
								bend.Radius = bendPlate.SurfaceDefinition.Radius * 0.001;
								BendData bendData = bend;
								Point3D boundary1Start = new Point3D();
								boundary1Start.CoorX = bendPlate.SurfaceDefinition.SideBoundary1.Point1.X * 0.001;
								boundary1Start.CoorY = bendPlate.SurfaceDefinition.SideBoundary1.Point1.Y * 0.001;
								boundary1Start.CoorZ = bendPlate.SurfaceDefinition.SideBoundary1.Point1.Z * 0.001;
								bendData.SideBoundary1Start = boundary1Start;
								BendData bendData2 = bend;
								Point3D boundary1End = new Point3D();
								boundary1End.CoorX = bendPlate.SurfaceDefinition.SideBoundary1.Point2.X * 0.001;
								boundary1End.CoorY = bendPlate.SurfaceDefinition.SideBoundary1.Point2.Y * 0.001;
								boundary1End.CoorZ = bendPlate.SurfaceDefinition.SideBoundary1.Point2.Z * 0.001;
								bendData2.SideBoundary1End = boundary1End;
								BendData bendData3 = bend;
								Point3D boundary2Start = new Point3D();
								boundary2Start.CoorX = bendPlate.SurfaceDefinition.SideBoundary2.Point1.X * 0.001;
								boundary2Start.CoorY = bendPlate.SurfaceDefinition.SideBoundary2.Point1.Y * 0.001;
								boundary2Start.CoorZ = bendPlate.SurfaceDefinition.SideBoundary2.Point1.Z * 0.001;
								bendData3.SideBoundary2Start = boundary2Start;
								BendData bendData4 = bend;
								Point3D boundary2End = new Point3D();
								boundary2End.CoorX = bendPlate.SurfaceDefinition.SideBoundary2.Point2.X * 0.001;
								boundary2End.CoorY = bendPlate.SurfaceDefinition.SideBoundary2.Point2.Y * 0.001;
								boundary2End.CoorZ = bendPlate.SurfaceDefinition.SideBoundary2.Point2.Z * 0.001;
								bendData4.SideBoundary2End = boundary2End;
								BendData bendData5 = bend;
								Vector3D planNormal = new Vector3D();
								// The normal is a direction, so it is copied through the Point
								// cast without the 0.001 scaling used for the boundary points.
								planNormal.X = ((global::Tekla.Structures.Geometry3d.Point)bendPlate.SurfaceDefinition.StartFaceNormal).X;
								planNormal.Y = ((global::Tekla.Structures.Geometry3d.Point)bendPlate.SurfaceDefinition.StartFaceNormal).Y;
								planNormal.Z = ((global::Tekla.Structures.Geometry3d.Point)bendPlate.SurfaceDefinition.StartFaceNormal).Z;
								bendData5.PlanNormal = planNormal;
								BendData bendModel = bend;
								plate.Bends.Add(bendModel);
							}
						}
					}

					// A connection is created when the model has none, because plates are always
					// added to the last connection.
					if (openModel.Connections.Count == 0)
					{
						openModel.Connections.Add(new ConnectionData());
					}

					List<FoldedPlateData> plateList = openModel.Connections[openModel.Connections.Count - 1].FoldedPlates;
					// The folded plate list is created on first use, so a connection without
					// folded plates can still receive them.
					if (plateList == null)
					{
						List<FoldedPlateData> newList;
						openModel.Connections[openModel.Connections.Count - 1].FoldedPlates = (newList = new List<FoldedPlateData>());
						plateList = newList;
					}

					plateList.Add(plate);
				}
			}
			finally
			{
				((IDisposable)enumerator).Dispose();
			}
		}
	}
}
