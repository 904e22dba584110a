/*
 * Builds stiffener plates for a connected beam and helps pick and orient them. One path trims the
 * beam cross-section's bounding rectangle by the stiffener's lip values and passes the outline to
 * CreatePlateFromOutline. Another draws a stiffener contour directly in the stiffener's local
 * frame, with optional corner cuts, then adds the plate to the model and welds its edges to
 * neighbouring plates. The remaining helpers find assembly plates whose local Z axis lines up with
 * another beam, choose one of them with a fallback, and set the sign of an in-plate angle from the
 * cross-section type and mirroring.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.Connections.Commands
{
	public sealed partial class StiffenerCommand : ConnectionCommandBase
	{
		/// <summary>
		/// Rejects curved beams, then reshapes the cross-section bounds. In System.Windows.Rect,
		/// BottomLeft holds the larger Y and TopRight the smaller, so positive lip-angle values
		/// pull both Y edges inward. Example: Y from -100 to 100 with LeftLipAngle 10 and
		/// RightLipAngle 10 gives Y from -90 to 90.
		/// </summary>
		private static IPlate CreateStiffenerPlate(IScriptExecutionContext scriptContext, IConnectionModel connectionModel, IStiffenerParam stiffenerParam, IConnectedBeam connectedBeam, double position, IMaterial material)
		{
			if (connectedBeam.IsCurved())
			{
				throw new InvalidCommandOperationException(Strings.ImpossibleToCreateStiffeners);
			}
			Rect bounds = connectedBeam.CrossSection.Bounds;
			System.Windows.Point bottom = bounds.BottomLeft;
			System.Windows.Point top = bounds.TopRight;
			if (!stiffenerParam.LeftLipAngle.IsZero(1E-09))
			{
				top.Y = top.Y + stiffenerParam.LeftLipAngle;
			}
			if (!stiffenerParam.RightLipAngle.IsZero(1E-09))
			{
				bottom.Y = bottom.Y - stiffenerParam.RightLipAngle;
			}
			// A non-zero LipHeight replaces the X extent with one centred on zero, whatever the
			// section's width; LipHeight 40 gives X from -20 to 20.
			if (!stiffenerParam.LipHeight.IsZero(1E-09))
			{
				bottom.X = (0.0 - stiffenerParam.LipHeight) / 2.0;
				top.X = stiffenerParam.LipHeight / 2.0;
			}
			// The two-point Rect constructor takes the minimum and maximum of each coordinate, so
			// the corners may come in either order.
			bounds = new Rect(bottom, top);
			IPolyLine2D polyLine = ConnectedBeam2D.GetPolyLine(bounds);
			return CreatePlateFromOutline(scriptContext, connectionModel, stiffenerParam, connectedBeam, position, material, polyLine);
		}

		/// <summary>
		/// Gathers each plate in the beam's assembly whose local Z axis makes an angle with the
		/// other beam's direction that is zero within the tolerance. The result is empty when no
		/// plate qualifies.
		/// </summary>
		private static List<IPlate> CollectStiffenerPlates(IConnectedBeam connectedBeam, IConnectedBeam otherBeam, double tolerance = 1.7453292519057202E-05)
		{
			List<IPlate> list = new List<IPlate>();
			StraightLine otherBeamLine = otherBeam.GetStraightLine();
			foreach (KeyValuePair<int, IPlate> item in connectedBeam.PlateAssembly)
			{
				if (GeomOperation.GetAngle(item.Value.LCS.AxisZ, otherBeamLine.Direction).IsZero(tolerance))
				{
					list.Add(item.Value);
				}
			}
			return list;
		}

		/// <summary>
		/// Prefers the first candidate. With none, it falls back to the one plate in the assembly
		/// thicker than 0.01. SingleOrDefault throws if several plates pass that test, and a null
		/// result raises InvalidOperationException.
		/// </summary>
		private static IPlate SelectStiffenerPlate(IConnectedBeam connectedBeam, List<IPlate> candidates)
		{
			if (candidates.Any())
			{
				return candidates.First();
			}
			return (connectedBeam.PlateAssembly.Plates.SingleOrDefault((IPlate p) => p.Thickness > 0.01)) ?? throw new InvalidOperationException();
		}

		/// <summary>
		/// Measures the angle between the two beam directions within the plate, then sets its sign
		/// by section type. I, welded, U-channel and CA sections keep it. Cold-formed channels flip
		/// it unless mirrored, Z sections flip it only when mirrored, and hot-rolled channels
		/// always flip it. Any other type throws.
		/// </summary>
		private static double GetSignedAngle(IConnectedBeam connectedBeam, IConnectedBeam otherBeam, IPlate plate, bool isEnd, bool isMirrored)
		{
			StraightLine straightLine = connectedBeam.GetStraightLine();
			StraightLine otherStraightLine = otherBeam.GetStraightLine();
			double angle = GetAngleInPlate(plate, straightLine.Direction, otherStraightLine.Direction);
			switch (connectedBeam.CrossSection.CrossSectionType)
			{
			case CrossSectionType.IShape:
			case CrossSectionType.Welded:
			case CrossSectionType.UChannel:
			case CrossSectionType.CACrossSection:
				break;
			case CrossSectionType.ChannelColdFormed:
			case CrossSectionType.ChannelColdormedRound:
				if (!isMirrored)
				{
					angle *= -1.0;
				}
				break;
			case CrossSectionType.ZColdFormed:
				if (isMirrored)
				{
					angle *= -1.0;
				}
				break;
			case CrossSectionType.ChannelHotRolled:
				angle *= -1.0;
				break;
			default:
				throw new InvalidOperationException();
			}
			return angle;
		}

		/// <summary>
		/// Draws the outline in the stiffener's local frame. X runs from the weld edge at
		/// LeftEdgeExtent to the free edge at CentroidCoordinate, and Y runs from the start edge to
		/// the end edge. Each point is mapped to global coordinates before its segment joins the
		/// mesh contour.
		/// </summary>
		private static IPlate BuildStiffenerGeometry(Matrix44 transformation, SectionStiffener stiffener)
		{
			IPlate iPlate = new Plate();
			iPlate.StiffenerParam = stiffener.Param;
			iPlate.Type = ConnectionPartType.Stiffener;
			iPlate.Transformation = transformation;
			iPlate.Thickness = stiffener.Thickness;
			iPlate.Material = stiffener.Material;
			IPolyLine3D contour = iPlate.Mesh3D.PolyLine3D;
			double freeEdgeX = stiffener.CentroidCoordinate;
			double weldEdgeX = stiffener.LeftEdgeExtent;
			double startClearance = stiffener.Param.LeftLipAngle;
			double endClearance = stiffener.Param.RightLipAngle;
			// The lip-angle clearances widen the Y range: startY moves down by the start clearance
			// and endY moves up by the end clearance.
			double startY = stiffener.LeftEdgeCoordinate - startClearance;
			double endY = stiffener.RightEdgeCoordinate + endClearance;
			LineSegment3D endEdge;
			LineSegment3D freeEdge;
			LineSegment3D startEdge;
			LineSegment3D weldEdge;
			// Corner cuts apply only when they are enabled and the cut size is non-zero; otherwise
			// the outer else branch draws a plain four-edge rectangle.
			if (stiffener.Param.HasCornerCuts && !stiffener.CornerCutSize.IsZero(1E-09))
			{
				// With a positive clearance on either side, each corner chamfer shrinks by the
				// factor 1 - clearance / RightSignedDepth and is dropped once the clearance
				// reaches RightSignedDepth. Example: depths 15 (left) and 20 (right) with a start
				// clearance of 5 give a factor of 0.75, so cutX is 11.25 and cutY is 15.
				if (startClearance > 0.0 || endClearance > 0.0)
				{
					IPoint3D freeEnd = transformation.TransformToGCS(new Point3D(freeEdgeX, endY, 0.0));
					IPoint3D freeStart = transformation.TransformToGCS(new Point3D(freeEdgeX, startY, 0.0));
					freeEdge = new LineSegment3D(freeEnd, freeStart);
					contour.Add(freeEdge);
					int weldEdgeIndex;
					IPoint3D weldStart;
					if (startClearance < stiffener.RightSignedDepth)
					{
						// The weld edge can only be built once both of its ends are known, so its
						// slot is remembered. Index 3 follows the free edge, start edge and start
						// cut; index 2 is used when there is no start cut.
						weldEdgeIndex = 3;
						double cutX = stiffener.LeftSignedDepth * (1.0 - startClearance / stiffener.RightSignedDepth);
						IPoint3D cutStart = transformation.TransformToGCS(new Point3D(weldEdgeX + cutX, startY, 0.0));
						double cutY = stiffener.RightSignedDepth * (1.0 - startClearance / stiffener.RightSignedDepth);
						weldStart = transformation.TransformToGCS(new Point3D(weldEdgeX, startY - cutY, 0.0));
						startEdge = new LineSegment3D(freeStart, cutStart);
						contour.Add(startEdge);
						LineSegment3D startCut = new LineSegment3D(cutStart, weldStart);
						contour.Add(startCut);
					}
					else
					{
						weldEdgeIndex = 2;
						weldStart = transformation.TransformToGCS(new Point3D(weldEdgeX, startY, 0.0));
						startEdge = new LineSegment3D(freeStart, weldStart);
						contour.Add(startEdge);
					}
					IPoint3D weldEnd;
					if (endClearance < stiffener.RightSignedDepth)
					{
						double cutY = stiffener.RightSignedDepth * (1.0 - endClearance / stiffener.RightSignedDepth);
						weldEnd = transformation.TransformToGCS(new Point3D(weldEdgeX, endY + cutY, 0.0));
						double cutX = stiffener.LeftSignedDepth * (1.0 - endClearance / stiffener.RightSignedDepth);
						IPoint3D cutEnd = transformation.TransformToGCS(new Point3D(weldEdgeX + cutX, endY, 0.0));
						LineSegment3D endCut = new LineSegment3D(weldEnd, cutEnd);
						contour.Add(endCut);
						endEdge = new LineSegment3D(cutEnd, freeEnd);
						contour.Add(endEdge);
					}
					else
					{
						weldEnd = transformation.TransformToGCS(new Point3D(weldEdgeX, endY, 0.0));
						endEdge = new LineSegment3D(weldEnd, freeEnd);
						contour.Add(endEdge);
					}
					weldEdge = new LineSegment3D(weldStart, weldEnd);
					// Insert, not Add, places the weld edge between the start and end pieces,
					// keeping the segments in walk order around a closed loop.
					contour.Insert(weldEdgeIndex, weldEdge);
				}
				else
				{
					// With no clearance on either side, both weld corners get full chamfers of
					// LeftSignedDepth along X and RightSignedDepth along Y, giving a six-edge loop
					// added in walk order.
					IPoint3D endCutPoint = transformation.TransformToGCS(new Point3D(weldEdgeX + stiffener.LeftSignedDepth, endY, 0.0));
					IPoint3D weldEnd = transformation.TransformToGCS(new Point3D(weldEdgeX, endY + stiffener.RightSignedDepth, 0.0));
					IPoint3D freeEnd = transformation.TransformToGCS(new Point3D(freeEdgeX, endY, 0.0));
					IPoint3D freeStart = transformation.TransformToGCS(new Point3D(freeEdgeX, startY, 0.0));
					IPoint3D startCutPoint = transformation.TransformToGCS(new Point3D(weldEdgeX + stiffener.LeftSignedDepth, startY, 0.0));
					IPoint3D weldStart = transformation.TransformToGCS(new Point3D(weldEdgeX, startY - stiffener.RightSignedDepth, 0.0));
					endEdge = new LineSegment3D(endCutPoint, freeEnd);
					freeEdge = new LineSegment3D(freeEnd, freeStart);
					startEdge = new LineSegment3D(freeStart, startCutPoint);
					LineSegment3D startCut = new LineSegment3D(startCutPoint, weldStart);
					weldEdge = new LineSegment3D(weldStart, weldEnd);
					LineSegment3D endCut = new LineSegment3D(weldEnd, endCutPoint);
					contour.Add(endEdge);
					contour.Add(freeEdge);
					contour.Add(startEdge);
					contour.Add(startCut);
					contour.Add(weldEdge);
					contour.Add(endCut);
				}
			}
			else
			{
				IPoint3D weldEnd = transformation.TransformToGCS(new Point3D(weldEdgeX, endY, 0.0));
				IPoint3D freeEnd = transformation.TransformToGCS(new Point3D(freeEdgeX, endY, 0.0));
				IPoint3D freeStart = transformation.TransformToGCS(new Point3D(freeEdgeX, startY, 0.0));
				IPoint3D weldStart = transformation.TransformToGCS(new Point3D(weldEdgeX, startY, 0.0));
				endEdge = new LineSegment3D(weldEnd, freeEnd);
				freeEdge = new LineSegment3D(freeEnd, freeStart);
				startEdge = new LineSegment3D(freeStart, weldStart);
				weldEdge = new LineSegment3D(weldStart, weldEnd);
				contour.Add(endEdge);
				contour.Add(freeEdge);
				contour.Add(startEdge);
				contour.Add(weldEdge);
			}
			// AddPlate returns the plate that the welds and the 2D conversion below act on, so the
			// local variable is replaced.
			iPlate = stiffener.Context.Model.AddPlate(stiffener.Beam, iPlate);
			// An edge is welded to a neighbouring plate only where its clearance is zero. The weld
			// edge always uses AdjacentPlates slot 1, while mirroring swaps which of slots 0 and 2
			// meets the end edge and which meets the start edge.
			if (endClearance.IsZero(1E-09))
			{
				IPlate endPlate = stiffener.AdjacentPlates[stiffener.IsMirrored ? 2 : 0];
				if (endPlate != null)
				{
					AddEdgeWeld(stiffener, iPlate, endEdge, endPlate);
				}
			}
			IPlate webPlate = stiffener.AdjacentPlates[1];
			if (webPlate != null)
			{
				AddEdgeWeld(stiffener, iPlate, weldEdge, webPlate);
			}
			if (startClearance.IsZero(1E-09))
			{
				IPlate startPlate = stiffener.AdjacentPlates[stiffener.IsMirrored ? 0 : 2];
				if (startPlate != null)
				{
					AddEdgeWeld(stiffener, iPlate, startEdge, startPlate);
				}
			}
			iPlate.Default3DTransformationTo2DPart();
			return iPlate;
		}
	}
}
