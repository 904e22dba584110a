/*
 * Turns the edges of plates connected to a beam into a 2D outline and shrinks it to give a
 * stiffener outline. BuildStiffenerPolygon cuts each plate's two supported outline segments with a
 * plane normal to the beam axis. It maps the cut points into the beam's local frame and joins the
 * resulting segments into one clockwise polygon. BuildStiffenerPolyLine offsets that polygon
 * inward and records which connected plates hold a side of the unshrunk outline.
 * ApplyStiffenerPoints feeds point and plane pairs to AddStiffenerPlates through one shared state,
 * and SectionStiffener is a settable bag of section values.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Parametric.Stiffener;
using ClipperLib;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Point = System.Windows.Point;

namespace SyneLin.Connections.Commands
{
	public sealed partial class StiffenerCommand : ConnectionCommandBase
	{
		private static IPolygon2D BuildStiffenerPolygon(IConnectedBeam beam)
		{
			// The plane passes through the global origin with the beam axis direction as its
			// normal, so each plate edge cut gives one point in that section.
			Plane3D plane = new Plane3D(default(Point3D), beam.Axis.Direction);
			ICollection<IPlate> plates = beam.Member.ConnectedPlates;
			IList<SupportedEdge> supportedEdges = beam.SupportedEdges;
			bool hasSupportedEdges = supportedEdges != null && supportedEdges.Count() > 0;
			// When the beam lists supported edges, only plates owning a matching segment are kept;
			// with none listed, every connected plate is used.
			if (hasSupportedEdges)
			{
				EdgeFilterState edgeFilter = new EdgeFilterState();
				edgeFilter.Segments = beam.SupportedEdges.Select(DelegateCache.Instance.SelectEdgeSegment);
				plates = plates.Where(edgeFilter.HasMatchingSegment).ToList();
			}

			IMatrix44 matrix = beam.LcsMatrix;
			List<IPolyLine2D> polyLines = new List<IPolyLine2D>();
			Point startPoint = default(Point);
			Point endPoint = default(Point);
			foreach (IPlate plate in plates)
			{
				ConnectedBeamTools.GetSupportedEdgeIndices(beam, plate, out int startIndex, out int endIndex);
				// A negative index means the plate has no supported edge pair for this beam, so
				// the plate adds nothing.
				if (startIndex >= 0 && endIndex >= 0)
				{
					Point3D point = GeomOperation.GetIntersection(plane, plate.Region.Outline.Segments[startIndex] as LineSegment3D);
					point = matrix.TransformToLCS(point);
					// Only local X and Y are kept, which drops the coordinate along the beam axis
					// and flattens the point into the section.
					startPoint = new Point(point.X, point.Y);
					point = GeomOperation.GetIntersection(plane, plate.Region.Outline.Segments[endIndex] as LineSegment3D);
					point = matrix.TransformToLCS(point);
					endPoint = new Point(point.X, point.Y);

					LineSegment2D segment = new LineSegment2D(endPoint);
					PolyLine2D polyLine = new PolyLine2D(1)
					{
						StartPoint = startPoint,
						Segments = new ISegment2D[] { segment }
					};

					// Two plates can yield the same segment, possibly reversed; a segment whose
					// ends match an existing one in either order within 1e-6 is skipped. For
					// example, (0,0)->(100,0) followed by (100,0)->(0,0) keeps only the first.
					bool isNew = true;
					foreach (IPolyLine2D existing in polyLines)
					{
						IdaComPoint2D first = existing.StartPoint;
						IdaComPoint2D last = existing.Segments.Last().EndPoint;
						if ((first.IsEqual(startPoint, 1e-06) && last.IsEqual(endPoint, 1e-06)) || (first.IsEqual(endPoint, 1e-06) && last.IsEqual(startPoint, 1e-06)))
						{
							isNew = false;
							break;
						}
					}

					if (isNew)
					{
						polyLines.Add(polyLine);
					}
				}
			}

			// Segments sharing end points within 1e-6 are chained; disconnected groups stay as
			// separate polylines.
			IList<IPolyLine2D> joinedPolyLines = GeomTools2D.JoinPolyLines(polyLines, 1e-06).ToArray();
			IPolygon2D polygon = new Polygon2D();
			// With no usable segments the method returns the empty Polygon2D created above.
			if (joinedPolyLines != null && joinedPolyLines.Count() >= 1)
			{
				// Only the joined polyline with the most points is used, and any other
				// disconnected pieces are dropped.
				polygon = new Polygon2D(joinedPolyLines.OrderBy(DelegateCache.Instance.CountPolyLinePoints).Last(), 2);
				// Repeated points left by joining are removed before the closing check, so the
				// first/last comparison sees real vertices.
				polygon = new Polygon2D(polygon.Distinct(DelegateCache.Instance.ArePointsEqual));
				if (!polygon[0].IsEqual(polygon[polygon.Count - 1], 1e-05))
				{
					polygon.Close();
				}

				// Callers receive a clockwise polygon regardless of the order in which the plates
				// were visited.
				if (!polygon.IsClockwise())
				{
					polygon.Reverse();
				}
			}

			return polygon;
		}

		private static IPolyLine2D BuildStiffenerPolyLine(IConnectedBeam columnMember, double webThickness, Matrix44 transformationMatrix, out IList<ValueTuple<IPlate, int>> connectionPlate)
		{
			IPolyLine2D result = new PolyLine2D(BuildStiffenerPolygon(columnMember));
			// Enumerable.First throws if the beam has no connected plates; only the first plate's
			// thickness sets the offset.
			IPlate plate = Enumerable.First<IPlate>(columnMember.Member.ConnectedPlates);
			// The outline is shrunk inward by half the plate thickness plus the web thickness,
			// e.g. plate 20 and web 10 give an offset of -20. Only the first resulting polyline is
			// used, or null if the offset yields nothing.
			IPolyLine2D polylines = ClipperTools.OffsetPolyLines(new ClipperScale(5d, 1e+08, false), result, -plate.Thickness / 2d - webThickness, JoinType.jtMiter, EndType.etClosedPolygon, 0d, true, 5d).FirstOrDefault();
			// Plate matching runs only when an offset exists and it winds the same way as the
			// source outline.
			bool sameOrientation = polylines != null && EnumeratorExtensions.IsClockwise(result.Segments) == EnumeratorExtensions.IsClockwise(polylines.Segments);

			connectionPlate = new List<ValueTuple<IPlate, int>>();
			if (sameOrientation)
			{
				// The unshrunk outline, not the offset one, is lifted into 3D for matching against
				// plate regions.
				List<ISegment3D> polylineInColumMemberCoordinates = GeomOperation.ConvertTo3D(result, transformationMatrix).Segments.ToList();

				foreach (IPlate item in columnMember.Member.ConnectedPlates)
				{
					for (int i = 0; i < polylineInColumMemberCoordinates.Count; i++)
					{
						ISegment3D item2 = polylineInColumMemberCoordinates[i];
						IntersectionResults startResult = GeomOperation.IsPointInRegion(item.Region, item2.StartPoint, 1E-05);
						IntersectionResults endResult = GeomOperation.IsPointInRegion(item.Region, item2.EndPoint, 1E-05);
						// A side counts only when both ends lie in the plate's region within 1e-5;
						// the break keeps at most one side index per plate, the first found.
						if (startResult == IntersectionResults.Intersection && endResult == IntersectionResults.Intersection)
						{
							connectionPlate.Add(new ValueTuple<IPlate, int>(item, i));
							break;
						}
					}
				}
			}

			// The result may be null, while connectionPlate is always a list, empty when no offset
			// matched.
			return polylines;
		}

		private static double GetBoundsWidth(IConnectedBeam member)
		{
			// The width comes from the skeleton bounds of the cross-section shape.
			Rect CssBounds = member.CssShape.GetSkeletonBounds();
			return CssBounds.Width;
		}

		/// <summary>
		/// The state is passed by ref so that changes AddStiffenerPlates makes to Bounds, Origin
		/// and Direction carry into later items and back to the caller.
		/// </summary>
		private static void ApplyStiffenerPoints(IEnumerable<ValueTuple<Point3D, Plane3D>> intersectedLinesWithPlaneList, ref StiffenerBuildState state)
		{
			foreach (ValueTuple<Point3D, Plane3D> item in intersectedLinesWithPlaneList)
			{
				// The tuple point is copied to a local because AddStiffenerPlates takes it by ref.
				Point3D point = item.Item1;
				AddStiffenerPlates(state.ScriptContext, state.ConnectionModel, state.StiffenerParam, state.ConnectedBeam, state.CrossSection, ref state.Bounds, state.Plates, ref state.Origin, ref state.Direction, state.Plate, state.Material2, ref point, item.Item2);
			}
		}

		private partial class SectionStiffener
		{
			/// <summary>
			/// Each field backs one internal property; the setters store values as given with no
			/// checks, and nothing is computed here.
			/// </summary>
			private IScriptExecutionContext scriptContext;
			private IConnectionModel connectionModel;
			private IStiffenerParam stiffenerParameters;
			private Rect cssBoundsRect;
			private double centerWebOffset;
			private double topFlangeThickness;
			private double bottomFlangeThickness;
			private double webThicknessValue;
			private double offsetValue;
			private double angleValue;
			private double thicknessValue;
			private IMaterial materialValue;
			private bool isOnRightSideFlag;
			private IPlate[] connectedPlateArray;
			private double chamferSizeValue;
			private bool mirrorYFlag;
			private bool mirrorZFlag;
			private bool referenceOnWebFlag;

			public SectionStiffener()
			{
			}

			internal IScriptExecutionContext Context
			{
				get { return scriptContext; }
				set { scriptContext = value; }
			}

			internal IConnectionModel Model
			{
				get { return connectionModel; }
				set { connectionModel = value; }
			}

			internal IStiffenerParam Parameters
			{
				get { return stiffenerParameters; }
				set { stiffenerParameters = value; }
			}

			internal Rect CssBounds
			{
				get { return cssBoundsRect; }
				set { cssBoundsRect = value; }
			}

			internal double CenterWebPosition
			{
				get { return centerWebOffset; }
				set { centerWebOffset = value; }
			}

			internal double TopFlangeThickness
			{
				get { return topFlangeThickness; }
				set { topFlangeThickness = value; }
			}

			internal double BottomFlangeThickness
			{
				get { return bottomFlangeThickness; }
				set { bottomFlangeThickness = value; }
			}

			internal double WebThickness
			{
				get { return webThicknessValue; }
				set { webThicknessValue = value; }
			}

			internal double Offset
			{
				get { return offsetValue; }
				set { offsetValue = value; }
			}

			internal double Angle
			{
				get { return angleValue; }
				set { angleValue = value; }
			}

			internal double Thickness
			{
				get { return thicknessValue; }
				set { thicknessValue = value; }
			}

			internal IMaterial Material
			{
				get { return materialValue; }
				set { materialValue = value; }
			}

			internal bool IsOnRightSide
			{
				get { return isOnRightSideFlag; }
				set { isOnRightSideFlag = value; }
			}

			internal IPlate[] ConnectedPlates
			{
				get { return connectedPlateArray; }
				set { connectedPlateArray = value; }
			}

			internal double ChamferSize
			{
				get { return chamferSizeValue; }
				set { chamferSizeValue = value; }
			}

			internal bool MirrorY
			{
				get { return mirrorYFlag; }
				set { mirrorYFlag = value; }
			}

			internal bool MirrorZ
			{
				get { return mirrorZFlag; }
				set { mirrorZFlag = value; }
			}

			internal bool IsReferenceMemberLocatedOnMemberWeb
			{
				get { return referenceOnWebFlag; }
				set { referenceOnWebFlag = value; }
			}
		}
	}
}
