/*
 * Builds a Tekla contour plate from plate data. The plate's origin and axes form a local-to-global
 * transform, and each outline segment becomes one or two contour points. Every point goes through
 * that transform, a host-unit conversion and the export context's plane matrix.
 */
using CI.Geometry3D;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using PrideZa.Diagnostics;
using PrideZa.TeklaStructuresPlugin.Exporters;
using System;
using Tekla.Structures.Model;
using Point = Tekla.Structures.Geometry3d.Point;
using Point3D = CI.Geometry3D.Point3D;
using Vector3D = CI.Geometry3D.Vector3D;

namespace Singletons
{
	internal class ContourPlateExporter(IExportContext context) : IExporter
	{
		private readonly IExportContext _context = context;
		private static readonly IIdeaLogger _logger = LogManager.Default.GetLogger<ContourPlateExporter>();

		public object GetTeklaStructureObject(object no)
		{
			// Any input other than PlateData returns null instead of throwing.
			if (no is not PlateData plate)
			{
				return null;
			}

			var transform = new Matrix44();
			transform.Origin = new Point3D(plate.Origin.X, plate.Origin.Y, plate.Origin.Z);
			transform.AxisX = new Vector3D(plate.AxisX.X, plate.AxisX.Y, plate.AxisX.Z);
			transform.AxisY = new Vector3D(plate.AxisY.X, plate.AxisY.Y, plate.AxisY.Z);
			transform.AxisZ = new Vector3D(plate.AxisZ.X, plate.AxisZ.Y, plate.AxisZ.Z);

			var cplate = new ContourPlate();
			cplate.Material.MaterialString = ResourceStrings.Get(12408);
			cplate.Name = plate.Name;
			// The thickness is scaled by 1000 and rounded to an integer for the profile string,
			// e.g. 0.012 gives 12.
			int thickness = (int)Math.Round(plate.Thickness * 1000);
			cplate.Profile.ProfileString = string.Format(ResourceStrings.Get(12421), thickness);
			if (plate.IsNegativeObject)
			{
				cplate.Class = ResourceStrings.Get(11774);
			}

			// Only segment end points and arc points are added, so a line segment adds one contour
			// point with a default chamfer.
			for (int i = 0; i < plate.Geometry.Outline.Segments.Count; i++)
			{
				var segment = plate.Geometry.Outline.Segments[i];
				var point = new ContourPoint();
				if (segment is LineSegment2D line)
				{
					point.SetPoint(TransformToHost(line.EndPoint, transform));
					point.Chamfer = new Chamfer();
					cplate.AddContourPoint(point);
				}
				else if (segment is ArcSegment2D arc)
				{
					// The arc's start is the outline start point for the first segment, otherwise
					// the previous segment's end point. The radius comes from the circle through
					// the start point, the end point and arc.Point.
					var startPoint = ReferenceEquals(arc, plate.Geometry.Outline.Segments[0])
						? plate.Geometry.Outline.StartPoint
						: plate.Geometry.Outline.Segments[i - 1].EndPoint;
					var (_, radius) = ArcGeometry.GetCircle(startPoint, arc.EndPoint, arc.Point);

					var chamfer = new Chamfer();
					chamfer.Type = Chamfer.ChamferTypeEnum.CHAMFER_ARC_POINT;
					chamfer.X = DoubleConverter.ToHost(radius);
					// The arc's intermediate point carries the arc chamfer, and the end point
					// follows with a default chamfer, so each arc adds two points.
					point.SetPoint(TransformToHost(arc.Point, transform));
					point.Chamfer = chamfer;
					cplate.AddContourPoint(point);

					point = new ContourPoint();
					point.SetPoint(TransformToHost(arc.EndPoint, transform));
					point.Chamfer = new Chamfer();
					cplate.AddContourPoint(point);
				}
			}

			return cplate;
		}

		private Point TransformToHost(Point2D point, Matrix44 transform)
		{
			// Outline points lie in the plate's local plane at z = 0 before the axes map them to
			// global coordinates.
			var pointIda = new Point3D(point.X, point.Y, 0);
			var pointGlobal = transform.TransformPoint(pointIda);

			return CoordinateTransformer.ToCurrentPlane(new Point(DoubleConverter.ToHost(pointGlobal.X), DoubleConverter.ToHost(pointGlobal.Y), DoubleConverter.ToHost(pointGlobal.Z)), _context.TransformationMatrix);
		}
	}
}
