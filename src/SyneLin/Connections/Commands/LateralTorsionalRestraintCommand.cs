/*
 * Builds a lateral torsional restraint area on the plate of a connected beam from an
 * ILateralTorsionalRestraintParam, and returns true once the area has an outline. Execute checks
 * the parameter, the plate and its beam, then creates two support nodes and fills the area. It
 * then derives a two-point restraint line through the plate bounding box along plate X, may shift
 * it by Width and Height, and uses a Clipper intersection to check that the line meets the plate
 * outline before storing it.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.StructModel.Structure;
using ClipperLib;
using SyneLin.Connections.Data;
using SyneLin.Connections.Extensions;
using SyneLin.Connections.Model;
using SyneLin.Connections.Utils;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Model;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// LateralTorsionalRestraintCommand
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("87FECB47-20EC-4B2F-A8BD-F082FE932F9C")]
	public class LateralTorsionalRestraintCommand : ConnectionCommandBase
	{
		/// <summary>
		/// LateralTorsionalRestraintCommand
		/// </summary>
		public LateralTorsionalRestraintCommand()
		{
		}

		private static readonly IIdeaLogger Logger = PrideZa.Diagnostics.LogManager.GetLogger(typeof(LateralTorsionalRestraintCommand));


		/// <summary>
		/// Execute command
		/// </summary>
		/// <param name="context"></param>
		/// <param name="param"></param>
		/// <param name="model"></param>
		/// <returns></returns>
		public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			return Execute(context, param, model);
		}

		/// <summary>
		/// Execute command
		/// </summary>
		/// <param name="context"></param>
		/// <param name="param"></param>
		/// <param name="model"></param>
		/// <returns></returns>
		public static bool Execute(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			// A parameter of any other type, including null, stops the command with
			// ArgumentException before anything is logged or created.
			var p = param as ILateralTorsionalRestraintParam;
			if (p == null)
			{
				throw new ArgumentException("The specified parameter is not LateralTorsionalRestraintParam.");
			}
			Logger.LogInformation("Executes lateral torsional restraint command, beam guid = " + p?.BeamGuid);

			IPlate plate = p.SupportedPlate;
			if (plate == null)
			{
				throw new Exception(ErrorCodeHelper.OBJECT_DOESNT_EXIST);
			}

			var beam = plate.Assembly as IConnectedBeam;
			if (beam == null)
			{
				throw new Exception(ErrorCodeHelper.END_ATT_MUST_BE_BEAM);
			}

			// A discrete restraint is rejected when RestraintXposition equals 0.01 within 1e-10;
			// other restraint types pass at that position.
			if (MathUtils.AreEqual(p.RestraintXposition, 0.01, 1e-10))
			{
				if (p.RestraintType == RestraintType.Discrete)
				{
					throw new Exception(ErrorCodeHelper.END_ATY_IS_DISCRETE);
				}
			}

			// Both nodes take the same connection state LTRacLt and differ only in their
			// coordinate system, primary for the start and secondary for the end.
			PointSupportNode startPoint = new PointSupportNode();
			startPoint.SetLocalCoordinateSystem(p.LocalCsPrimaryLt);
			startPoint.SetConnectionState(p.LTRacLt);

			PointSupportNode endPoint = new PointSupportNode();
			endPoint.SetLocalCoordinateSystem(p.LocalCsSecondaryLt);
			endPoint.SetConnectionState(p.LTRacLt);

			// UpdateRest(p) runs before the explicit assignments, so the plate, type, distance and
			// nodes set below are the values the area keeps.
			var area = model.Factory.CreateLateralTorsionalRestraintArea();
			area.UpdateRest(p);
			area.SupportedPlate = plate;
			area.RestraintType = p.RestraintType;
			area.Distance = p.RestraintXposition;
			area.StartNode = startPoint;
			area.EndNode = endPoint;

			// Define vector of restraint
			var maxWidth = p.Width;
			var maxHeight = p.Height;
			bool forceByCoordinateSystem = p.ForceByCoordinateSystem;

			var boundingBox = plate.GetBoundingBox();
			var bbBottomPoint = boundingBox.LowerPoint;
			var bbWidth = boundingBox.Width;
			var bbDepth = boundingBox.Length;

			IPolyLine3D boundingPolyLine;
			IPoint3D polypointStart, polypointRestraintAxis1, polypointRestraintAxis2;
			// For a straight beam without fixed ends, the line centre is the midpoint between the
			// lower and upper bounding box corners in global coordinates.
			if (!ConnectedBeamTools.IsCurved(beam) && !beam.HasFixedEnds())
			{
				var bbStartPoint = plate.LCS.TransformToGCS(bbBottomPoint).ToMediaPoint();
				var bbEndPoint = plate.LCS.TransformToGCS(boundingBox.UpperPoint).ToMediaPoint();

				IPoint3D intersectionPoint = (Point3D)(ModelUtils.GetMidPoint(ref bbStartPoint, ref bbEndPoint));
				{
					// transform to global
					var M = new Matrix44(plate.LCS);
					M.SetTranslation(intersectionPoint);

					// The line ends lie at minus and plus half the box depth on local X; a depth
					// of 200 gives (-100,0,0) and (100,0,0) around the centre.
					var restraintEx = new Point3D(-(bbDepth / 2.0), 0, 0);
					var restraintEy = new Point3D((bbDepth / 2.0), 0, 0);
					var plateRestraintAxis1 = M.TransformToGCS(restraintEx);
					var plateRestraintAxis2 = M.TransformToGCS(restraintEy);
					var polyLineForRestraint = new List<IPoint3D>() { plateRestraintAxis1, plateRestraintAxis2 };
					boundingPolyLine = ModelUtils.CreatePolylineWithThickness(polyLineForRestraint);
					polypointStart = new Point3D(boundingPolyLine.Segments[0].StartPoint);
				}
			}
			else
			{
				var polyPoint1 = new Point3D(plate.LCS.TransformToGCS(bbBottomPoint));

				// The centre is the lower corner moved half the depth along plate X and half the
				// width along plate Y; a 300 by 100 box gives offsets of 150 and 50.
				var boundingBoxVector = new Vector3D(plate.LCS.AxisX) * bbDepth * 0.5;
				var heightVector = new Vector3D(plate.LCS.AxisY);
				heightVector = heightVector * bbWidth * 0.5;
				GeomOperation.Add(polyPoint1, boundingBoxVector + heightVector);
				var polypointCenter = polyPoint1;

				// 170021
				var plateRestraintPoint1 = new Point3D(-bbDepth * 0.5, 0, 0);
				var plateRestraintPoint2 = new Point3D(bbDepth * 0.5, 0, 0);

				// transform to global
				var M = new Matrix44(plate.LCS);
				M.SetTranslation(polypointCenter);
				polypointRestraintAxis1 = M.TransformToGCS(plateRestraintPoint1);
				polypointRestraintAxis2 = M.TransformToGCS(plateRestraintPoint2);

				var polyLineForRestraint = new List<IPoint3D>
				{
					polypointRestraintAxis1,
					polypointRestraintAxis2
				};
				boundingPolyLine = ModelUtils.CreatePolylineWithThickness(polyLineForRestraint);

				// examine if the bounding box polyline is in the beam axis direction
				var axis = beam.GetStraightLine();
				var axisDirection = ModelUtils.GetDirection(boundingPolyLine.Segments[0]);

				// When the line runs the same way as the beam axis (angle 0 within 1e-10) and the
				// beam has no fixed ends, the polyline is reversed so its first segment starts at
				// the other end.
				if (MathUtils.IsEqual(System.Windows.Media.Media3D.Vector3D.AngleBetween(axisDirection, axis.Direction), 0, 1e-10))
				{
					if (!beam.HasFixedEnds())
					{
						boundingPolyLine = ModelUtils.ReversePolyline(boundingPolyLine);
					}
				}
				polypointStart = new Point3D(boundingPolyLine.Segments[0].StartPoint);
			}

			// modif. 08/09/2014 - move the plane for a given value because node cope with resize contact element
			if (!forceByCoordinateSystem)
			{
				// Unless ForceByCoordinateSystem is set, the start moves Width along the segment
				// direction, and a nonzero Height puts the end Height past that new start; Width
				// 10 and Height 50 give a segment 50 long that begins 10 in.
				var tempLine = boundingPolyLine.Segments[0];
				var directionLine = ModelUtils.GetDirection(tempLine);
				var shreasholder = System.Windows.Media.Media3D.Vector3D.Multiply(directionLine, maxWidth);
				ModelUtils.MoveInDirection(polypointStart, ref shreasholder);
				tempLine.StartPoint = polypointStart;

				if (!MathUtils.IsAlmostZero(maxHeight, 1e-9))
				{
					var baseTl = new Point3D(tempLine.StartPoint);
					shreasholder = System.Windows.Media.Media3D.Vector3D.Multiply(directionLine, maxHeight);
					ModelUtils.MoveInDirection(baseTl, ref shreasholder);
					tempLine.EndPoint = baseTl;
				}
			}

			// The ends go back to plate local coordinates and Z is dropped, giving a 2D polygon in
			// the plane of the outline from GetOutline(plate.LCS).
			polypointRestraintAxis1 = plate.LCS.TransformToLCS(boundingPolyLine.Segments[0].StartPoint);
			polypointRestraintAxis2 = plate.LCS.TransformToLCS(boundingPolyLine.Segments[0].EndPoint);

			var polyPoints = new System.Windows.Point[]
			{
				new System.Windows.Point(polypointRestraintAxis1.X, polypointRestraintAxis1.Y),
				new System.Windows.Point(polypointRestraintAxis2.X, polypointRestraintAxis2.Y)
			};

			var polygonClipperPlate = new Polygon2D(polyPoints);
			var plateOutline = ((ConnectedEntityGP)plate).Outline.Polyline.GetOutline(plate.LCS);

			//problem with large Polygon2D => created invalid Polygon2D (sefltOverlappingPolygon)=> to big constant must be set
			ClipperController control = new ClipperController(5, 100000000);
			control.AddPolygon(polygonClipperPlate, PolyType.ptSubject);
			control.AddPolygon(plateOutline, PolyType.ptClip);

			//boolean AND
			var clippedPolygons = control.Intersection().ToList();

			// An empty intersection means the restraint line misses the plate outline, so the
			// command fails instead of storing an outline.
			if (clippedPolygons.Count == 0)
			{
				throw new Exception(ErrorCodeHelper.OBJECT_DOESNT_EXIST);
			}

			area.SetOutline(boundingPolyLine);

			return true;
		}
	}
}
