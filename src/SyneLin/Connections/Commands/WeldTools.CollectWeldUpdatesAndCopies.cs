/*
 * Trims welds against parallel weld lines and copies welds. CollectWeldUpdates shifts a primary
 * weld's end points by its first-point vector, finds weld lines parallel to and near it, and keeps
 * those whose line meets an offset outline of the surface plate, as tested by BuildClipPolygons.
 * For each kept line it queues an update covering the overlapping part of the weld, and it queues
 * the primary weld for removal once across calls that share the same changed flag. CopyCssWeld and
 * CreateWeldCopy build new welds between given or original plates and copy type and placement.
 */
using System.Collections.Concurrent;
using System.Linq;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using ClipperLib;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using System;
using System.Collections.Generic;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Welding extensions  
	/// </summary>
	public static partial class WeldTools
	{
		/// <summary>
		/// Returns true when any parallel line passed the clip test, even one later skipped as a
		/// duplicate. weldChanged is passed by ref so that callers sharing it queue the primary
		/// weld for removal only once.
		/// </summary>
		private static bool CollectWeldUpdates(Tuple<ICompoundConnectionPart, IWeld> weldItem,
			ConcurrentStack<Tuple<ICompoundConnectionPart, IWeld>> weldsToRemove,
			ConcurrentStack<Tuple<ICompoundConnectionPart, WeldUpdateParam>> weldsToUpdate,
			IWeld primaryWeld, ref bool weldChanged, WeldUpdateParam primaryWeldParam,
			IEnumerable<ISegment3D> primaryWeldLines)
		{
			bool chnged = false;
			Vector3D firstVector = primaryWeld.GetFirstPointVector();
			// End points are moved by the first-point vector here and moved back when the update
			// is built, so the distance and clip tests use the shifted positions.
			Point3D p3d1 = primaryWeldParam.EndWeldPoint1235 + firstVector;
			Point3D p3d2 = primaryWeldParam.EndWeldPoint18910 + firstVector;
			Vector3D primaryVector = p3d2 - p3d1;
			Vector3D onWeldVector = primaryVector;
			onWeldVector.Normalize();

			// Connected part 0 is taken as the surface plate and part 1 as the edge plate; both
			// are used as plates without a null check.
			IPlate surfacePlate = primaryWeld.GetConnectedParts()[0] as IPlate;
			IPlate edgePlate = primaryWeld.GetConnectedParts()[1] as IPlate;

			double weldMaxWidth;
			// Example with thicknesses 10 and 12: a bolted surface plate allows 30 + GapTolerance,
			// any other plate allows 5 + GapTolerance.
			if ((surfacePlate.PlateType & PlateType.PlateBolted) > 0)
			{
				weldMaxWidth = 3 * Math.Min(edgePlate.Thickness, surfacePlate.Thickness) + GapTolerance;
			}
			else
			{
				weldMaxWidth = 0.5 * Math.Min(edgePlate.Thickness, surfacePlate.Thickness) + GapTolerance;
			}

			foreach (var otherWeldLine in primaryWeldLines)
			{
				Vector3D otherLineVector = otherWeldLine.GetDirection().ToMediaVector();
				// The absolute dot product accepts lines running in either direction along the
				// weld.
				if (Math.Abs(Vector3D.DotProduct(onWeldVector, otherLineVector)).IsEqual(1, 1e-6))
				{
					var otherLineStartPoint = otherWeldLine.StartPoint.ToPoint3D();
					var otherLineEndPoint = otherWeldLine.EndPoint.ToPoint3D();
					double onWeldVectorCoeff1 = p3d1.GetCoeff(ref p3d2, ref otherLineStartPoint);
					double onWeldVectorCoeff2 = p3d1.GetCoeff(ref p3d2, ref otherLineEndPoint);
					// Lines whose two ends both project to coefficient 0, or both to 1, are
					// skipped; any other parallel line goes on to the distance test.
					if (!onWeldVectorCoeff1.IsEqual(0, 1e-6) || !onWeldVectorCoeff2.IsEqual(0, 1e-6))
					{
						if (!onWeldVectorCoeff1.IsEqual(1, 1e-6) || !onWeldVectorCoeff2.IsEqual(1, 1e-6))
						{
							StraightLine otherLshLine = StraightLine.CreateStraightLineFromPoints(otherLineStartPoint, otherLineEndPoint);
							// Only the distance from p3d1 is measured, which is enough because the
							// lines are parallel.
							if (otherLshLine.GetDistance(ref p3d1).IsLesserOrEqual(weldMaxWidth, 1e-10))
							{
								if (BuildClipPolygons(p3d1, p3d2, surfacePlate, edgePlate).Any())
								{
									chnged = true;
									Point3D opPoint1;
									Point3D opPoint2;
									// The lower coefficient is clamped to at least 0 and the
									// higher to at most 1, keeping the overlap within the weld.
									// Example: coefficients -0.2 and 0.6 give p3d1 and p3d1 + 0.6
									// × primaryVector.
									if (onWeldVectorCoeff1 < onWeldVectorCoeff2)
									{
										opPoint1 = p3d1 + (Math.Max(0, onWeldVectorCoeff1) * primaryVector);
										opPoint2 = p3d1 + (Math.Min(1, onWeldVectorCoeff2) * primaryVector);
									}
									else
									{
										opPoint1 = p3d1 + (Math.Max(0, onWeldVectorCoeff2) * primaryVector);
										opPoint2 = p3d1 + (Math.Min(1, onWeldVectorCoeff1) * primaryVector);
									}

									var weldTmpUpdate = new WeldUpdateParam();
									weldTmpUpdate.Weld = primaryWeld;
									weldTmpUpdate.WeldType = primaryWeldParam.WeldType;
									weldTmpUpdate.EndWeldPoint1235 = opPoint1 - firstVector;
									weldTmpUpdate.EndWeldPoint18910 = opPoint2 - firstVector;
									if ((surfacePlate.PlateType & PlateType.PlateBolted) > 0)
									{
										// Enumerating the ConcurrentStack takes a snapshot from
										// the most recent push, so this finds the latest pending
										// update on a weld whose first part is the same surface
										// plate.
										var otherWeldTmpUpdate = weldsToUpdate.FirstOrDefault(x => x.Item2.Weld.GetConnectedParts()[0] == surfacePlate);
										if (otherWeldTmpUpdate != null)
										{
											var v11 = weldTmpUpdate.EndWeldPoint1235 - otherWeldTmpUpdate.Item2.EndWeldPoint1235;
											// When both end points match that update within
											// GapTolerance, the line is skipped so the same
											// segment is not queued twice.
											if (v11.Length.IsEqual(0, GapTolerance))
											{
												v11 = weldTmpUpdate.EndWeldPoint18910 - otherWeldTmpUpdate.Item2.EndWeldPoint18910;
												if (v11.Length.IsEqual(0, GapTolerance))
												{
													continue;
												}
											}
										}
									}

									weldsToUpdate.Push(new Tuple<ICompoundConnectionPart, WeldUpdateParam>(weldItem.Item1,
										weldTmpUpdate));
									if (!weldChanged)
									{
										weldChanged = true;
										weldsToRemove.Push(new Tuple<ICompoundConnectionPart, IWeld>(weldItem.Item1, primaryWeld));
									}
								}
							}
						}
					}
				}
			}

			return chnged;
		}

		/// <summary>
		/// Returns the pieces of the start-to-end segment that lie within the first plate's outline
		/// after offsetting; an empty result means the segment misses it.
		/// </summary>
		private static IEnumerable<IPolygon2D> BuildClipPolygons(Point3D startPoint, Point3D endPoint, IPlate firstPlate, IPlate secondPlate)
		{
			IPolyLine2D firstPlateBorder = GeomOperation.ConvertTo2D(firstPlate.Geometry.Outline, firstPlate.LCS);
			var co = new OffsetController(5, 100000000, false);
			double angle = (GeomOperation.GetAngle(firstPlate.LCS.AxisZ, secondPlate.LCS.AxisZ));
			// Math.Sin works in radians. Example: perpendicular plates with the second 0.01 thick
			// give 0.0005 + 0.005 = 0.0055.
			double x = 0.0005+ secondPlate.Thickness / 2 * Math.Sin(angle);
			var offsettedCABorder = co.OffsetPolyLine
			(firstPlateBorder,
				x,
				JoinType.jtMiter,
				EndType.etClosedPolygon,
				0, false, 5);

			LineSegment3D lineSegment = new LineSegment3D(startPoint.ToIndoPoint3D(),
				endPoint.ToIndoPoint3D());
			ISegment2D lineOnPlane = GeomOperation.ConvertTo2D(lineSegment, firstPlate.LCS);
			var startPointOnPlane = firstPlate.LCS.TransformToLCS(lineSegment.StartPoint);
			System.Windows.Point onBorderStartPoint = new System.Windows.Point(startPointOnPlane.X, startPointOnPlane.Y);
			PolyLine2D onBorderStartPointCreator = new PolyLine2D();
			onBorderStartPointCreator.StartPoint = onBorderStartPoint.To2DPoint();
			// Both names refer to the same polyline, which starts at the segment start in the
			// plate's coordinates and holds the projected segment.
			PolyLine2D onPlaneStartPoint = onBorderStartPointCreator;
			onPlaneStartPoint.Segments.Add(lineOnPlane);

			var co2 = new ClipperController(5, 100000000, false);
			co2.Clear();
			co2.AddPath(onPlaneStartPoint, PolyType.ptSubject);
			co2.AddPaths(offsettedCABorder, PolyType.ptClip);
			return co2.GetIntersectionAsPolygon2D();
		}

		/// <summary>
		/// Copy weld of beam.
		/// </summary>
		/// <param name="weld">Source weld</param>
		public static IWeld CopyCssWeld(IConnectionModel model, IScriptExecutionContext context, ICompoundConnectionPart beam, 
			IWeld weld, IPlate surfacePlate, IPlate edgePlate)
		{
			IWeld otherWeldWeld;
			// A weld without material is created through the beam's factory, with its type and
			// placement copied; otherwise the weld method, material name and type are passed
			// through WeldDataParam to the model factory.
			if (weld.GetMaterial() == null)
			{
				otherWeldWeld = beam.Factory.CreateWeld(surfacePlate, edgePlate);
				otherWeldWeld.WeldType = weld.WeldType;
				otherWeldWeld.Placement = weld.Placement;
			}
			else
			{
				WeldDataParam weldParams = new WeldDataParam();
				weldParams.SetWeldMethod(weld.GetWeldMethodType());
				var weldParamsWeldParam = weldParams;
				IMaterial weldWeldMaterial = weld.GetMaterial();
				string weldWeldMaterialName;
				if (weldWeldMaterial == null)
				{
					weldWeldMaterialName = null;
				}
				else
				{
					weldWeldMaterialName = weldWeldMaterial.Name;
				}

				weldParamsWeldParam.WeldMaterialName = weldWeldMaterialName;
				weldParams.SetWeldType(weld.WeldType);

				// Only the placement is set afterwards, because the type already travels in
				// weldParams; weld lines are not copied here.
				otherWeldWeld = model.Factory.CreateWeld(context, surfacePlate, edgePlate, weldParams);
				otherWeldWeld.Placement = weld.Placement;
			}

			return otherWeldWeld;
		}

		/// <summary>
		/// Create copy of weld.
		/// </summary>
		internal static IWeld CreateWeldCopy(IScriptExecutionContext context, IConnectionModel model, IWeld sourceWeld)
		{
			// The copy keeps the source's order of connected parts, then copies its lines, type
			// and placement.
			var weld = model.Factory.CreateWeld(context,
				sourceWeld.GetConnectedParts()[0],
				sourceWeld.GetConnectedParts()[1],
				CreateWeldDataParam(sourceWeld));
			weld.SetLines(sourceWeld.GetLines(), sourceWeld.GetLinesCount());
			weld.WeldType = sourceWeld.WeldType;
			weld.Placement = sourceWeld.Placement;

			return weld;
		}
	}
}
