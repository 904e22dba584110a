/*
 * Holds geometry helpers for cutting one plate by another object. CutPlatesByBeam turns an
 * ICutBeamByBeamParam into a CutPlateParam and hands it to CutPlateCommand.ApplyNotch. When the
 * cutting object is a solid-type beam, or a plate whose component is one, the welds are cleared.
 * FindFarthestSegmentIndex projects a cutting beam onto a plate's plane and picks one outline
 * segment. The two section checks inspect a beam's cross-section through Graphics2DUtils and
 * Beam2DUtils.
 */
using CI;
using CI.Geometry2D;
using SyneLin.Connections.Base;
using SyneLin.Connections.Base.Unity;
using SyneLin.Connections.Compound;
using SyneLin.Connections.Compound.Processors;
using SyneLin.Connections.Data;
using SyneLin.Connections.Display;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using SyneLin.Connections.Processors;
using SyneLin.OpenModel;
using PrideZa.BimApi;
using PrideZa.Common;
using PrideZa.Connections.GraphicObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
	[Guid("85931E91-A263-499E-954A-A2E19A0A5808")]
	public partial class CutCommand : ConnectionCommandBase
	{
		/// <summary>
		/// Builds the notch parameters from the beam-by-beam parameters and applies them in one
		/// call; it returns nothing and keeps no state.
		/// </summary>
		private static void CutPlatesByBeam(IScriptExecutionContext scriptExecutionContext, IPlate faceToEditByCut, IPlate cuttingFace, IConnectionModel connectionModel, ICutBeamByBeamParam cutBeamByBeamParam, IConnectedBeam faceToRemove)
		{
			CutPlateParam cutPlateParam = new CutPlateParam();
			cutPlateParam.BeamToCut = faceToEditByCut;
			cutPlateParam.CuttingObject = cuttingFace;
			cutPlateParam.CutType = cutBeamByBeamParam.CutType;
			// When the parameters carry no ModifiedObject, the beam being removed becomes the
			// solid component instead.
			cutPlateParam.SolidComponent = cutBeamByBeamParam.ModifiedObject ?? faceToRemove;

			var beamCutSolid = cutBeamByBeamParam.CuttingObject as IConnectedBeam;
			// The cutting object counts as solid either directly, when it is a connected beam of
			// type Solid, or through a plate whose Component() is such a beam; the plate path is
			// checked only when the direct check fails.
			var isBeamCutSolid = (beamCutSolid != null && beamCutSolid.GetBeamType() == BeamType.Solid);
			bool isFaceCutSolid = false;
			if (!isBeamCutSolid)
			{
				var faceCutSolid = cutBeamByBeamParam.CuttingObject as IPlate;
				isFaceCutSolid = (faceCutSolid?.Component() as IConnectedBeam)?.GetBeamType() == BeamType.Solid;
			}
			else
			{
				isFaceCutSolid = true;
			}

			// For a solid cutting object both cross-section welds get a fresh WeldDataParam with
			// WeldType NotSet; otherwise the left and right welds are copied from the parameters.
			if (isFaceCutSolid)
			{
				CutPlateParam cutPlateParam2 = cutPlateParam;
				WeldDataParam weldDataParam = new WeldDataParam();
				weldDataParam.WeldType = WeldTypeCode.NotSet;
				cutPlateParam2.LeftCrossSectionWeldParam = weldDataParam;
				CutPlateParam cutPlateParam3 = cutPlateParam;
				weldDataParam = new WeldDataParam();
				weldDataParam.WeldType = WeldTypeCode.NotSet;
				cutPlateParam3.RightCrossSectionWeldParam = weldDataParam;
			}
			else
			{
				cutPlateParam.LeftCrossSectionWeldParam = cutBeamByBeamParam.LeftWelds;
				cutPlateParam.RightCrossSectionWeldParam = cutBeamByBeamParam.RightWelds;
			}

			CutPlateCommand.ApplyNotch(scriptExecutionContext, connectionModel, cutPlateParam, faceToRemove);
		}

		/// <summary>
		/// Returns the index of the outline segment that spans the whole band of the beam's
		/// bounding box across the plate and lies farthest from one box corner, or -1 when there is
		/// none.
		/// </summary>
		private static int FindFarthestSegmentIndex(IConnectedBeam cutBeamByBeamCuttingObject, IPlate faceToEditByCut, IPolyLine2D faceToRemovePolyLine2D)
		{
			ICircumscribedBox circumBox1 = cutBeamByBeamCuttingObject.GetCircumscribedBox();
			CI.Geometry3D.StraightLine beamCenterLine = cutBeamByBeamCuttingObject.GetStraightLine();
			// The opposite corners of the beam's circumscribed box go from the beam's local system
			// to global and are then projected onto the plate's plane.
			Point3D p = Convert.ToPoint3D(Geometry3dUtils.TransformToGlobal(cutBeamByBeamCuttingObject.GetLocalCoordinateSystem(), circumBox1.GetXYZMax()));
			Point3D point3D = Convert.ToPoint3D(Geometry3dUtils.TransformToGlobal(cutBeamByBeamCuttingObject.GetLocalCoordinateSystem(), circumBox1.GetXYZMin()));
			p = Geometry3dUtils.Point3dAtPlane(Convert.ToPlane(faceToEditByCut), p);
			point3D = Geometry3dUtils.Point3dAtPlane(Convert.ToPlane(faceToEditByCut), point3D);
			Vector3D vector3D = Geometry3dUtils.NormalizedVector(Convert.ToPlane(faceToEditByCut), beamCenterLine.Direction);
			// Only the X and Z coordinates of the projected points and direction are used as the
			// 2D plane.
			System.Windows.Point point = new System.Windows.Point(p.X, p.Z);
			System.Windows.Point point2 = new System.Windows.Point(point3D.X, point3D.Z);
			System.Windows.Vector prof = new System.Windows.Vector(vector3D.X, vector3D.Z);
			// A projected direction of almost zero length gives no line to test against, so the
			// search stops with -1.
			if (Geometry2DUtils.IsNearToZero(prof.Length, 1e-09))
			{
				return -1;
			}
			Geometry2DUtils.GetPointRelatedToLine2D(ref point2, ref point, ref prof, 1e-32);
			List<Tuple<double, int>> list = new List<Tuple<double, int>>(2);
			System.Windows.Point value = Convert.ToPoint2D(faceToRemovePolyLine2D.GetFirstPoint());
			for (int i = 0; i < faceToRemovePolyLine2D.Segments.Count; i++)
			{
				ISegment2D n = faceToRemovePolyLine2D.Segments[i];
				PointRelatedToLine value2 = Geometry2DUtils.GetPointRelatedToLine2D(ref value, ref point, ref prof, 1e-32);
				PointRelatedToLine pointRelatedToLine = Geometry2DUtils.GetPointRelatedToLine2D(ref value, ref point2, ref prof, 1e-32);
				System.Windows.Point value3 = Convert.ToPoint2D(n.Point2);
				PointRelatedToLine pointRelatedToLine2 = Geometry2DUtils.GetPointRelatedToLine2D(ref value3, ref point, ref prof, 1e-32);
				PointRelatedToLine pointRelatedToLine3 = Geometry2DUtils.GetPointRelatedToLine2D(ref value3, ref point2, ref prof, 1e-32);
				// A segment is kept only when its start lies on the same side of both corner
				// lines, its end also does, and start and end are on opposite sides. For example,
				// with lines x=0 and x=2, a segment from (-1,5) to (3,5) crosses the band and is
				// kept, while one from (1,5) to (3,5) is not.
				if (value2 == pointRelatedToLine && pointRelatedToLine2 == pointRelatedToLine3 && value2 != pointRelatedToLine2)
				{
					// The distance is taken from the box corner point, which is then the key
					// for picking the farthest segment.
					list.Add(Tuple.Create(n.GetClosestPointToItemShortest(ref point), i));
				}
				// The end of this segment becomes the start of the next, so the segments are
				// walked as one connected chain.
				value = Convert.ToPoint2D(n.Point2);
			}
			if (list.Any())
			{
				return list.MaxBy((Tuple<double, int> x) => x.Item1).Item2;
			}
			return -1;
		}

		private static bool IsBuiltUpSection(IConnectedBeam beam)
		{
			if (beam != null && Beam2DUtils.GetCrossSection(beam) != null)
			{
				GALVENO.StructModel.Libraries.CrossSection.ICrossSection beam2 = Beam2DUtils.GetCrossSection(beam);
				if (Graphics2DUtils.ConvexHull(beam2))
				{
					return true;
				}
				if (Beam2DUtils.DetermineShape(beam2) == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.I)
				{
					return Beam2DUtils.GetCrossSectionComponents(beam2).Any((GALVENO.StructModel.Libraries.CrossSection.ICssComponent x) => Graphics2DUtils.ConvexHull(x));
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Same null and whole-section checks as IsBuiltUpSection. Otherwise it tests whether every
		/// other component's inside point falls inside the region built around the largest
		/// component.
		/// </summary>
		private static bool AreComponentsInsideLargest(IConnectedBeam beam)
		{
			if (beam != null && Beam2DUtils.GetCrossSection(beam) != null)
			{
				GALVENO.StructModel.Libraries.CrossSection.ICrossSection beam2 = Beam2DUtils.GetCrossSection(beam);
				if (Graphics2DUtils.ConvexHull(beam2))
				{
					return true;
				}
				// The largest component is chosen by GetExtent only among components for which
				// ConvexHull is false; if there are none, the result is false.
				GALVENO.StructModel.Libraries.CrossSection.ICssComponent iCssComponent = (from x in Beam2DUtils.GetCrossSectionComponents(beam2)
					where !Graphics2DUtils.ConvexHull(x)
					select x).MaxByOrDefault((GALVENO.StructModel.Libraries.CrossSection.ICssComponent x) => Graphics2DUtils.GetExtent(x));
				if (iCssComponent == null)
				{
					return false;
				}
				PointInsideRegion2D pointInsideRegion2D = Graphics2DUtils.GetPointRelation2D(iCssComponent.GetCenter());
				// Except removes the chosen component, so an empty remainder leaves the loop unrun
				// and returns true.
				using (IEnumerator<GALVENO.StructModel.Libraries.CrossSection.ICssComponent> enumerator = Beam2DUtils.GetCrossSectionComponents(beam2).Except(iCssComponent.AsArray()).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						GALVENO.StructModel.Libraries.CrossSection.ICssComponent current = enumerator.Current;
						if (Graphics2DUtils.PointHasRelationWithRegion2D(pointInsideRegion2D, current.GetCenter().GetInsidePoint(), 1E-12) != PointInsideRegion2D.Result.Inside)
						{
							return false;
						}
					}
				}
				return true;
			}
			return false;
		}
	}
}
