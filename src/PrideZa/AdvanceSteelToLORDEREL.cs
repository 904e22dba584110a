/*
 * Converts an Advance Steel plate into a PlateData record for an OpenModel. It maps the material,
 * turns the plate's base contour into a closed 2D outline of line and arc segments in the plate's
 * own coordinate system, and shifts that system's origin along its Z axis according to Portioning
 * and IsUpsideDown. All lengths are scaled by 0.001. The result is appended to the model's last
 * connection, which is created if the model has none, and the source plate is recorded in
 * connectionDescriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using Media3D = System.Windows.Media.Media3D;

namespace PrideZa
{
	namespace AdvanceSteel
	{
		public partial class AdvanceSteelToLORDEREL
		{
			#region Methods

			/// <summary>
			/// Returns null when fewer than three points are produced, and then nothing is added to
			/// the model or to connectionDescriptor, although PlateSequence has already advanced.
			/// </summary>
			public PlateData AddPlate(OpenModel openModel,
									  Plate plate,
									  bool addPlateToOpenModel = true)
			{
				var material = GetMaterial2(openModel, plate.Material);
				var plateData = new PlateData();
				plateData.Thickness = plate.Thickness * 0.001;
				plateData.Id = PlateSequence++;
				plateData.Material = material.Name;
				long uniqueId = plate.GetUniqueId();
				plateData.Name = string.Concat(uniqueId.ToString(), plate.Role);

				var coordinateSystem = plate.CS;
				var contour = plate.GetBaseContourPolygon(
					coordinateSystem,
					true,
					true,
					Autodesk.AdvanceSteel.Modeler.BodyContext.eBodyContext.kNormalBody);

				Point3d[] points;
				if (contour.IsCircular)
				{
					var circleInfo = contour.VertexInfo[0];
					var center = circleInfo.Center;
					var radius = circleInfo.Radius;
					// A circular contour is replaced by 32 points spaced pi/16 (11.25 degrees)
					// apart on the circle given by VertexInfo[0], starting on the +X side of the
					// center, with z set to 0.
					points = new Point3d[32];
					for (int i = 0; i < 32; i++)
					{
						var angle = Math.PI / 16 * i;
						var dx = radius * Math.Cos(angle);
						var dy = radius * Math.Sin(angle);
						points[i] = new Point3d(dx + center.x, dy + center.y, 0);
					}
				}
				else
				{
					points = contour.Vertices;
				}

				if (points.Length < 3)
				{
					return null;
				}

				Point3d csOrigin = default(Point3d);
				Vector3d csAxisX = default(Vector3d),
					csAxisY = default(Vector3d),
					csAxisZ = default(Vector3d);
				coordinateSystem.GetCoordSystem(out csOrigin, out csAxisX, out csAxisY, out csAxisZ);

				var origin = new Media3D.Point3D(csOrigin.x, csOrigin.y, csOrigin.z);
				var axisX = new Media3D.Vector3D(csAxisX.x, csAxisX.y, csAxisX.z);
				var axisY = new Media3D.Vector3D(csAxisY.x, csAxisY.y, csAxisY.z);
				var axisZ = new Media3D.Vector3D(csAxisZ.x, csAxisZ.y, csAxisZ.z);

				var portioning = plate.Portioning;
				// Origin shift is sign * (Portioning - 0.5) * Thickness, with sign -1 unless the
				// plate is upside down. For example, Portioning 0 and a 20 thick plate move the
				// origin +10 along Z, Portioning 1 moves it -10, and 0.5 leaves it in place.
				origin = origin + ((plate.IsUpsideDown ? 1 : -1) * (portioning - 0.5) * plate.Thickness) * axisZ;
				var offset = new Media3D.Vector3D(origin.X, origin.Y, origin.Z);
				offset = offset * 0.001;

				plateData.Origin = new Point3D { X = offset.X, Y = offset.Y, Z = offset.Z };
				plateData.AxisX = new Vector3D { X = axisX.X, Y = axisX.Y, Z = axisX.Z };
				plateData.AxisY = new Vector3D { X = axisY.X, Y = axisY.Y, Z = axisY.Z };
				plateData.AxisZ = new Vector3D { X = axisZ.X, Y = axisZ.Y, Z = axisZ.Z };

				var point = points[0];
				var previous = new System.Windows.Point(point.x * 0.001, point.y * 0.001);
				var region = new Region2D();
				region.Outline = new PolyLine2D();
				region.Outline.StartPoint = new Point2D();
				region.Outline.StartPoint.X = previous.X;
				region.Outline.StartPoint.Y = previous.Y;
				plateData.Geometry = region;

				// Running i up to points.Length makes the last pass return to points[0], which
				// closes the outline. A point within 4e-6 of the previous one is skipped and
				// previous is kept, so repeated vertices add no segment.
				for (int i = 1; i <= points.Length; i++)
				{
					point = i == points.Length ? points[0] : points[i];
					var current = new System.Windows.Point(point.x * 0.001, point.y * 0.001);
					var difference = previous - current;
					if (difference.Length < 4e-06)
					{
						continue;
					}

					var vertexIndex = i - 1;
					// VertexInfo[i - 1] describes the edge from points[i - 1] to points[i]. Arcs
					// are never used for the 32-point circle.
					var isArc = contour.VertexInfo.ElementAtOrDefault(vertexIndex) != null
						&& contour.VertexInfo[vertexIndex].Type == VertexInfo.VertexInfoType.kArc
						&& !contour.IsCircular;

					if (isArc)
					{
						var previousPoint = points[i - 1];
						contour.VertexInfo[vertexIndex].SetArcPoints(previousPoint, point);

						var chord = current - previous;
						var halfLength = chord.Length / 2;
						chord.Normalize();
						// The chord midpoint is scaled back to contour units and projected onto
						// the contour, which yields a third point on the arc for ArcSegment2D.
						var halfPoint = previous + halfLength * chord;

						double parameter = 0;
						var arcPoint = contour.GetClosestPointTo(
							new Point3d(
								halfPoint.X / 0.001,
								halfPoint.Y / 0.001,
								contour.VertexInfo[vertexIndex].Center.z),
							ref parameter);

						var segments = region.Outline.Segments;
						var arc = new ArcSegment2D();
						arc.EndPoint = new Point2D { X = current.X, Y = current.Y };
						arc.Point = new Point2D { X = arcPoint.x * 0.001, Y = arcPoint.y * 0.001 };
						segments.Add(arc);
					}
					else
					{
						var segments = region.Outline.Segments;
						var line = new LineSegment2D();
						line.EndPoint = new Point2D { X = current.X, Y = current.Y };
						segments.Add(line);
					}

					previous = current;
				}

				// A connection is created here even when the plate is not added to it.
				if (openModel.Connections.Count == 0)
				{
					openModel.Connections.Add(new ConnectionData());
				}

				if (addPlateToOpenModel)
				{
					var connection = openModel.Connections[openModel.Connections.Count - 1];
					var plates = connection.Plates;
					if (plates == null)
					{
						plates = new List<PlateData>();
						connection.Plates = plates;
					}
					plates.Add(plateData);
				}

				// The plate is recorded here whether or not it was added to the model.
				connectionDescriptor.Plates.Add(plate);
				return plateData;
			}

			#endregion
		}
	}
}
