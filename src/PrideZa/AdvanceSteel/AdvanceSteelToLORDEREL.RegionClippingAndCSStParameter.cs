/*
 * Works on Advance Steel plate geometry as 2D regions. One method maps a folded plate's outline
 * vertices through the fold's coordinate system and picks those nearest two given points. Another
 * uses Clipper to cut a rectangular strip along a path out of a region, keeps the largest piece
 * and reports through ref parameters the outline edge nearest a reference point. Small nested
 * classes carry a cross-section with its beam, and match materials by name.
 */
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modeler;
using Autodesk.AdvanceSteel.Modelling;
using CI.Geometry2D;
using CI.Geometry3D;
using ClipperLib;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Beam = Autodesk.AdvanceSteel.Modelling.Beam;
using Material = ASDataObjects.AstorBase.Material;
using Point = System.Windows.Point;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Point3d = Autodesk.AdvanceSteel.Geometry.Point3d;
using Region = SyneLin.GeometricItems.Region;
using Vector = System.Windows.Vector;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace PrideZa.AdvanceSteel
{
	public partial class AdvanceSteelToLORDEREL
	{
		/// <summary>
		/// Each outline vertex is passed through foldSystem.Solve before measuring, so firstPoint
		/// and secondPoint must be in the frame Solve produces. A strict comparison keeps the
		/// earliest vertex on ties. If the outline has no vertices, both results stay default
		/// points.
		/// </summary>
		private Tuple<Point3d, Point3d> FindNearestPointPair(Point3d firstPoint, Point3d secondPoint, PlateFold plateFold)
		{
			Point3d origin = default(Point3d);
			Vector3d xAxis = default(Vector3d);
			Vector3d yAxis = default(Vector3d);
			Vector3d zAxis = default(Vector3d);
			plateFold.Id.GetDescriptors(ref origin, ref xAxis, ref yAxis, ref zAxis);
			Matrix44 foldSystem = new Matrix44(
				new CI.Geometry3D.Point3D(origin.x, origin.y, origin.z),
				new CI.Geometry3D.Vector3D(xAxis.x, xAxis.y, xAxis.z),
				new CI.Geometry3D.Vector3D(yAxis.x, yAxis.y, yAxis.z),
				new CI.Geometry3D.Vector3D(zAxis.x, zAxis.y, zAxis.z));
			Polyline3d outline = plateFold.GetOutlinePolyline(plateFold.Id, true, true, BodyContext.eBodyContext.kNormal);
			double secondDistance = double.MaxValue;
			Point3d nearestToSecond = new Point3d();
			double firstDistance = double.MaxValue;
			Point3d nearestToFirst = new Point3d();
			foreach (Point3d vertex in outline.VerticesArray)
			{
				IPoint3D solved = foldSystem.Solve(new CI.Geometry3D.Point3D(vertex.x, vertex.y, vertex.z));
				Point3d candidate = new Point3d(solved.X, solved.Y, solved.Z);
				double distance = (candidate - firstPoint).GetLength();
				if (firstDistance > distance)
				{
					firstDistance = distance;
					nearestToFirst = candidate;
				}
				distance = (candidate - secondPoint).GetLength();
				if (secondDistance > distance)
				{
					secondDistance = distance;
					nearestToSecond = candidate;
				}
			}
			return new Tuple<Point3d, Point3d>(nearestToFirst, nearestToSecond);
		}

		private SyneLin.GeometricItems.Region ClipRegionAlongPath(SyneLin.GeometricItems.Region region, Point3d[] pathPoints, double width, Point3D referencePoint, Point3D pathStart, Point3D pathEnd, ref int segmentIndex, ref Point segmentStart, ref Point segmentEnd)
		{
			// Width is scaled by 0.001 here, so every offset below uses the scaled value.
			width *= 0.001;
			Trace.WriteLine(JsonConvert.SerializeObject(region.Outline));
			// Direction runs from pathEnd toward pathStart. Moving each end outward by twice the
			// width makes the strip overrun the path. For example, start (0,0), end (1,0) and
			// scaled width 0.01 give direction (-1,0), a new start of (-0.02,0) and a new end of
			// (1.02,0).
			Vector3D direction = Point3D.Subtract(pathStart, pathEnd);
			direction.Normalize();
			pathStart = Point3D.Add(pathStart, direction * 2.0 * width);
			pathEnd = Point3D.Subtract(pathEnd, direction * 2.0 * width);
			// Rotates the direction a quarter turn in the XY plane, (x,y) to (y,-x), so (-1,0)
			// becomes (0,1). Only X and Y are read afterwards.
			double directionX = direction.X;
			double directionY = direction.Y;
			direction.X = directionY;
			direction.Y = 0.0 - directionX;
			// The corners sit one width either side of the path, making the strip two widths
			// across. In the example they are (-0.02,0.01), (-0.02,-0.01), (1.02,-0.01) and
			// (1.02,0.01).
			Point3D corner1 = Point3D.Add(pathStart, direction * width);
			Point3D corner2 = Point3D.Subtract(pathStart, direction * width);
			Point3D corner3 = Point3D.Subtract(pathEnd, direction * width);
			Point3D corner4 = Point3D.Add(pathEnd, direction * width);
			Point first = new Point(corner1.X, corner1.Y);
			Point second = new Point(corner2.X, corner2.Y);
			Point third = new Point(corner3.X, corner3.Y);
			Point fourth = new Point(corner4.X, corner4.Y);
			PolyLine2D strip = Geometry2dExtension.InitPolyLine(4);
			strip.StartPoint = first;
			LineSegment2D toSecond = new LineSegment2D();
			toSecond.EndPoint = second;
			strip.Segments.Add(toSecond);
			LineSegment2D toThird = new LineSegment2D();
			toThird.EndPoint = third;
			strip.Segments.Add(toThird);
			LineSegment2D toFourth = new LineSegment2D();
			toFourth.EndPoint = fourth;
			strip.Segments.Add(toFourth);
			LineSegment2D toFirst = new LineSegment2D();
			toFirst.EndPoint = first;
			strip.Segments.Add(toFirst);
			ClipperController clipper = Geometry2dExtension.InitClipper(5, 100000000.0, false);
			IRegion2D nativeRegion = region.ToNative();
			clipper.AddPath(nativeRegion, PolyType.ptSubject);
			clipper.AddPath(strip, PolyType.ptClip);
			// The region is the subject and the strip the clip. First() throws if clipping returns
			// no regions. The piece with the most outline segments is kept, and the earlier piece
			// wins ties.
			IEnumerable<IRegion2D> clippedRegions = clipper.GetRegions();
			IRegion2D result = clippedRegions.First();
			foreach (IRegion2D candidate in clippedRegions)
			{
				if (candidate.Outline.Segments.Count > result.Outline.Segments.Count)
				{
					result = candidate;
				}
			}
			Point reference = new Point(referencePoint.X, referencePoint.Y);
			Geometry2dExtension.MatchStartPoint(result.Outline, nativeRegion.Outline);
			segmentStart = result.Outline.StartPoint;
			segmentEnd = result.Outline.Segments[0].EndPoint;
			// Edges are scored by the sum of squared distances from the reference to both
			// endpoints. segmentIndex is 1-based: the edge from StartPoint to Segments[0].EndPoint
			// is 1, and the edge ending at Segments[index].EndPoint is index + 1. A strict
			// comparison keeps the earliest edge on ties.
			segmentIndex = 1;
			Vector toStart = reference - result.Outline.StartPoint;
			Vector toEnd = reference - result.Outline.Segments[0].EndPoint;
			double bestDistance = toStart.LengthSquared + toEnd.LengthSquared;
			for (int index = 1; index < result.Outline.Segments.Count; index++)
			{
				toStart = reference - result.Outline.Segments[index - 1].EndPoint;
				toEnd = reference - result.Outline.Segments[index].EndPoint;
				double distance = toStart.LengthSquared + toEnd.LengthSquared;
				if (bestDistance > distance)
				{
					segmentStart = result.Outline.Segments[index - 1].EndPoint;
					segmentEnd = result.Outline.Segments[index].EndPoint;
					segmentIndex = index + 1;
					bestDistance = distance;
				}
			}
			return Geometry2dExtension.ToSyneLinRegion(result);
		}

		public partial class CSStParameter
		{
			private CrossSection crossSection;

			private Beam beam;

			/// <summary>
			/// A fresh cross-section is assigned so the property starts non-null. Beam stays null
			/// until it is set.
			/// </summary>
			public CSStParameter()
			{
				CrossSectionParameter = new CrossSectionParameter();
			}

			public CrossSection CrossSectionParameter
			{
				get
				{
					return crossSection;
				}
				set
				{
					crossSection = value;
				}
			}

			public Beam Beam
			{
				get
				{
					return beam;
				}
				set
				{
					beam = value;
				}
			}
		}

		/// <summary>
		/// Name matching uses string.Equals, which is ordinal and case-sensitive, against
		/// MaterialToCompare.Label. MaterialToCompare must be set before either match method runs,
		/// or reading Label throws.
		/// </summary>
		private sealed class MaterialLookupScope
		{
			public Material MaterialToCompare;

			public MaterialLookupScope()
			{
			}

			internal bool MatchesSteel(MatSteel material)
			{
				return string.Equals(material.Name, MaterialToCompare.Label);
			}

			internal bool MatchesConcrete(MatConcrete material)
			{
				return string.Equals(material.Name, MaterialToCompare.Label);
			}
		}

		/// <summary>
		/// Same name rule as MaterialLookupScope, limited to concrete materials.
		/// </summary>
		private sealed class ConcreteLookupScope
		{
			public Material MaterialToCompare;

			public ConcreteLookupScope()
			{
			}

			internal bool MatchesConcrete(MatConcrete material)
			{
				return string.Equals(material.Name, MaterialToCompare.Label);
			}
		}

		private sealed partial class ConcreteMatchFilter
		{
			public MatConcrete Concrete;

			public ConcreteMatchFilter()
			{
			}
		}
	}
}
