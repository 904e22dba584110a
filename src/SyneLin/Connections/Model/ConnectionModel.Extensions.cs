/*
 * Reports faces of one plate that overlap another plate's footprint without sharing an edge with
 * its outline, each as a missing fillet weld. Each face is flattened, clipped against the other
 * plate's rectangle, then mapped back onto that plate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using CI.BasicTypes.Helpers;
using CI.Geometry2D;
using CI.Geometry3D;
using ClipperLib;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	public static partial class ConnectionModelExtensions
	{
		private static List<MissingWeldInfo> GetOverlappingSurfaces(IPlate beamPlate, IPlate platePlate, IList<ISegment3D> beamPlateSurfaces, ClipperController plateController)
		{
			List<MissingWeldInfo> list = new List<MissingWeldInfo>();
			IRegion2D clippingRegion = PolyLinesFactory.Create2DRectangleRegionOnXYPlane(platePlate.Region, platePlate.Width);
			List<ISegment3D> surfaces = beamPlate.Region.GetSurfaces().ToList();
			int index = 0;
			while (index < surfaces.Count)
			{
				IPolyLine2D subject = PolyLinesFactory.CreatePolyLine2DOnXYPlane(new PolyLine3D(new ISegment3D[1] { surfaces[index] }), platePlate.Width);
				// The controller is reused for every face, so it is cleared each time to stop
				// earlier paths from joining this intersection.
				plateController.Clear();
				plateController.AddPath(clippingRegion, PolyType.ptClip);
				plateController.AddPath(subject, PolyType.ptSubject);
				IRegion2D[] clipped = plateController.Intersection().ToArray();
				// Only the first clipped region is checked, and an overlap with area under 1e-6
				// counts as no overlap.
				if (clipped.Length != 0 && !RhinoMath.IsTiny(clipped[0].Outline.Area, 0.000001))
				{
					IRegion3D region3D = Geometry2DUtilities.TransformPlane(clipped[0]);
					Geometry2DUtilities.TransformToPlate(platePlate.Width, region3D);
					bool weldMissing = true;
					foreach (ISegment3D segment in region3D.GetSurfaces())
					{
						var direction = segment.GetDirection();
						StraightLine line = new StraightLine
						{
							Point = GeomOperation.ToMediaPoint(segment.StartPoint),
							Direction = segment.GetDirection()
						};
						foreach (ISegment3D edge in platePlate.Region.Outline.Segments)
						{
							if (RhinoMath.EpsilonCompare(edge.GetDirection(), direction, 1E-08))
							{
								Point3D edgeStart = GeomOperation.ToMediaPoint(edge.StartPoint);
								// A matching-direction edge whose start lies within 1e-6 of this
								// line is collinear, so the face meets the plate along an edge.
								if (RhinoMath.IsTiny(GeomOperation.Distance(ref line, ref edgeStart), 1E-06))
								{
									weldMissing = false;
									break;
								}
							}
						}
					}
					if (weldMissing)
					{
						// The weld mesh is the face's 1-based position in beamPlateSurfaces.
						int weldMesh = CI.Extension.FirstIndexOf<ISegment3D>(beamPlateSurfaces, e => e.Equals(surfaces[index])) + 1;
						MissingWeldInfo weldInfo = new MissingWeldInfo();
						weldInfo.Plate = beamPlate;
						weldInfo.ConnectedPlate = platePlate;
						weldInfo.WeldMesh = weldMesh;
						weldInfo.WeldEnginerringSimplified = 0;
						// Half the beam plate thickness, rounded to thousandths: thickness 0.015
						// gives Math.Round(7.5) = 8, so 0.008.
						weldInfo.WeldThickness = Math.Round(beamPlate.Thickness * 1000.0 * 0.5) / 1000.0;
						weldInfo.WeldTypeCode = WeldTypeCode.Fillet;
						list.Add(weldInfo);
					}
				}
				index++;
			}
			return list;
		}
	}
}
