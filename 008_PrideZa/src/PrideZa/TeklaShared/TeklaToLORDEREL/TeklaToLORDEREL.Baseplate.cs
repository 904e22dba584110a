/*
 * Converts a Tekla baseplate part into an OpenModel plate record and appends it to the last
 * connection of the model. Thickness comes from a report property in millimetres and is scaled to
 * metres. The outline is built from the first loop of the solid face whose normal matches the
 * work-plane normal, and is transformed into the plate's local axes. The caller's counter supplies
 * the plate id, is recorded against the Tekla identifier in the connection descriptor, and is then
 * incremented through the ref parameter so successive calls get distinct ids.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Exceptions;
using PrideZa.TeklaShared.Tools.Extensions;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Solid;
using Matrix = CI.Geometry3D.Matrix44;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		/// <summary>
		/// Returns the same PlateData instance that is added to the model, so callers can adjust it
		/// further.
		/// </summary>
		private PlateData addBaseplate(OpenModel om, Part baseplate, ConnectionDescriptor connectionDescriptor, ref int tmpModelIdPlateData)
		{
			SyneLin.OpenModel.Material.Material material = getMaterial(om, baseplate.Material);
			Hashtable hashtable = new Hashtable();
			baseplate.GetDoubleReportProperties(GradeKeys, ref hashtable);
			PlateData plateData = new PlateData();
			// The report value is in millimetres; for example, 20 becomes 0.02 m. If the property
			// is missing from the hashtable, the unboxing cast throws.
			plateData.Thickness = (double)hashtable[GradeAttributeName] * 0.001;
			plateData.Id = tmpModelIdPlateData;
			plateData.Material = material.Name;
			int partId = baseplate.Identifier.ID;
			plateData.OriginalModelId = partId.ToString();
			Solid solid = baseplate.GetSolid(Solid.SolidCreationTypeEnum.PLANECUTTED);
			CoordinateSystem workPlane = baseplate.GetCoordinateSystem();
			// The cross product of the work-plane X and Y axes gives the plate normal, which later
			// also serves as the local Z axis.
			Vector3D normalCHS = TeklaExtensions.ToVector3D(Vector.Cross(workPlane.AxisX, workPlane.AxisY));
			normalCHS.Normalize();
			FaceEnumerator enumerator = solid.GetFaceEnumerator();
			Face face = null;
			// Stops at the first face whose unit normal is within PointTolerance of the plate
			// normal; the face on the opposite side has a reversed normal and does not match.
			while (enumerator.MoveNext())
			{
				Vector3D faceNormal = TeklaExtensions.ToVector3D(((Face)enumerator.Current).Normal);
				faceNormal.Normalize();
				if (Vector3ExtensionMethods.Approximately(faceNormal, normalCHS, PointTolerance))
				{
					face = (Face)enumerator.Current;
					break;
				}
			}
			if (face == null)
			{
				face = (Face)enumerator.Current;
			}
			// Only the first loop of the chosen face is read and turned into the outline.
			LoopEnumerator loopEnumerator = face.GetLoopEnumerator();
			if (!loopEnumerator.MoveNext())
			{
				throw new PluginControlledException(ResourceCZ.Exeption_Plate_Not_Have_Holes);
			}
			VertexEnumerator vertexEnumerator = ((Loop)loopEnumerator.Current).GetVertexEnumerator();
			List<Point3D> list = new List<Point3D>();
			while (vertexEnumerator.MoveNext())
			{
				list.Add(TeklaExtensions.ToPoint3D((Point)vertexEnumerator.Current));
			}
			Point origin = workPlane.Origin;
			// For beam-type parts, the work-plane origin is replaced by the midpoint of the centre
			// line; for example, ends at (0,0,0) and (400,0,0) give (200,0,0).
			Beam beam = baseplate as Beam;
			if (beam != null)
			{
				ArrayList centerLine = beam.GetCenterLine(false);
				Point startPoint = centerLine[0] as Point;
				Point endPoint = centerLine[centerLine.Count - 1] as Point;
				origin = new Point((startPoint.X + endPoint.X) / 2.0, (startPoint.Y + endPoint.Y) / 2.0, (startPoint.Z + endPoint.Z) / 2.0);
			}
			Vector3D axisX = TeklaExtensions.ToVector3D(workPlane.AxisX);
			axisX.Normalize();
			Vector3D axisY = TeklaExtensions.ToVector3D(workPlane.AxisY);
			axisY.Normalize();
			SyneLin.OpenModel.Geometry3D.Point3D plateOrigin = new SyneLin.OpenModel.Geometry3D.Point3D();
			plateOrigin.X = origin.X * 0.001;
			plateOrigin.Y = origin.Y * 0.001;
			plateOrigin.Z = origin.Z * 0.001;
			plateData.Origin = plateOrigin;
			SyneLin.OpenModel.Geometry3D.Vector3D plateAxisX = new SyneLin.OpenModel.Geometry3D.Vector3D();
			plateAxisX.X = axisX.X;
			plateAxisX.Y = axisX.Y;
			plateAxisX.Z = axisX.Z;
			plateData.AxisX = plateAxisX;
			SyneLin.OpenModel.Geometry3D.Vector3D plateAxisY = new SyneLin.OpenModel.Geometry3D.Vector3D();
			plateAxisY.X = axisY.X;
			plateAxisY.Y = axisY.Y;
			plateAxisY.Z = axisY.Z;
			plateData.AxisY = plateAxisY;
			SyneLin.OpenModel.Geometry3D.Vector3D plateAxisZ = new SyneLin.OpenModel.Geometry3D.Vector3D();
			plateAxisZ.X = normalCHS.X;
			plateAxisZ.Y = normalCHS.Y;
			plateAxisZ.Z = normalCHS.Z;
			plateData.AxisZ = plateAxisZ;
			// The matrix uses the same axes and the same metre-scaled origin written into
			// plateData, so outline coordinates are relative to that stored frame.
			Matrix matrix = Matrix.GetWorldCoordinateSystem(Matrix.GetVector3(axisX), Matrix.GetVector3(axisY), Matrix.GetVector3(normalCHS));
			Point3D originPoint = TeklaExtensions.ToPoint3D(origin);
			Point3D scaledOrigin = default(Point3D);
			scaledOrigin.X = originPoint.X * 0.001;
			scaledOrigin.Y = originPoint.Y * 0.001;
			scaledOrigin.Z = originPoint.Z * 0.001;
			matrix.SetOrigin(scaledOrigin);
			Point3D firstPoint = default(Point3D);
			firstPoint.X = list[0].X * 0.001;
			firstPoint.Y = list[0].Y * 0.001;
			firstPoint.Z = list[0].Z * 0.001;
			// Each vertex is scaled to metres before the transform so it matches the metre origin.
			// Only local X and Y are kept, because the chosen face is perpendicular to the local Z
			// axis.
			firstPoint = matrix.TransformToLCS(firstPoint);
			System.Windows.Point startPoint2D = new System.Windows.Point(firstPoint.X, firstPoint.Y);
			Region2D region2D = new Region2D();
			region2D.Outline = new PolyLine2D();
			region2D.Outline.StartPoint = new Point2D();
			region2D.Outline.StartPoint.X = startPoint2D.X;
			region2D.Outline.StartPoint.Y = startPoint2D.Y;
			plateData.Geometry = region2D;
			// Every remaining vertex adds one line segment ending at it; for example, a
			// four-vertex loop yields a start point and three segments before the closing one.
			for (int i = 1; i < list.Count; i++)
			{
				Point3D vertex = default(Point3D);
				vertex.X = list[i].X * 0.001;
				vertex.Y = list[i].Y * 0.001;
				vertex.Z = list[i].Z * 0.001;
				vertex = matrix.TransformToLCS(vertex);
				System.Windows.Point vertex2D = new System.Windows.Point(vertex.X, vertex.Y);
				List<Segment2D> segments = region2D.Outline.Segments;
				LineSegment2D segment = new LineSegment2D();
				Point2D endPoint2D = new Point2D();
				endPoint2D.X = vertex2D.X;
				endPoint2D.Y = vertex2D.Y;
				segment.EndPoint = endPoint2D;
				segments.Add(segment);
			}
			// A final segment back to the first vertex closes the polyline, giving four segments
			// for four vertices.
			Point3D closingPoint = default(Point3D);
			closingPoint.X = list[0].X * 0.001;
			closingPoint.Y = list[0].Y * 0.001;
			closingPoint.Z = list[0].Z * 0.001;
			closingPoint = matrix.TransformToLCS(closingPoint);
			System.Windows.Point closingPoint2D = new System.Windows.Point(closingPoint.X, closingPoint.Y);
			List<Segment2D> outlineSegments = region2D.Outline.Segments;
			LineSegment2D closingSegment = new LineSegment2D();
			Point2D closingEndPoint = new Point2D();
			closingEndPoint.X = closingPoint2D.X;
			closingEndPoint.Y = closingPoint2D.Y;
			closingSegment.EndPoint = closingEndPoint;
			outlineSegments.Add(closingSegment);
			// Ensures at least one connection exists, because the plate is always appended to the
			// last connection in the list.
			if (om.Connections.Count == 0)
			{
				om.Connections.Add(new ConnectionData());
			}
			List<PlateData> plates = om.Connections[om.Connections.Count - 1].Plates;
			// The Plates list may be null on a new connection, so it is created before use.
			if (plates == null)
			{
				List<PlateData> newPlates;
				om.Connections[om.Connections.Count - 1].Plates = newPlates = new List<PlateData>();
				plates = newPlates;
			}
			plates.Add(plateData);
			// Records which id was assigned to this Tekla part before the counter advances.
			connectionDescriptor.PlateIdentifiers.Add(baseplate.Identifier, tmpModelIdPlateData);
			tmpModelIdPlateData = tmpModelIdPlateData + 1;
			return plateData;
		}
	}
}
