/*
 * Builds the reinforcement line of a lifting anchor for a member edge, in a plane where the edge's
 * 2D X maps to 3D X and its 2D Y maps to 3D Z. BuildLiftingPolygon3D places a reference point
 * along the edge, derives unit directions toward both edge ends and a normal to the edge, and then
 * picks the shape from the anchor type. Single-bar anchors are handed to BuildSingleBarPolygon3D.
 * Other types become a polyline of two legs joined by a top bar, with an extra foot at each end
 * for L-shaped legs. BuildPolygon2D builds the same single-bar segment in 2D.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CI.Common;
using CI.ConcreteSetup.ComponentModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Prestress;
using CI.ServiceTypes;
using CI.ServiceTypes.StructuralElements;
using CI.StructuralElements;
using HelperMethods;

namespace SyneLin.DRDesign.Commands
{
    public sealed partial class CreateHangingCommand : DRDesignCommandBase
    {
		/// <summary>
		/// Sets anchorDirX on every path and appends anchor points to anchorPointsOutList when one
		/// is given: one point for a single bar, otherwise two.
		/// </summary>
		private static IPolygon3D BuildLiftingPolygon3D( IHangingParam hangingParam, MemberPartEdgeData initPartRefPoint,
			out Vector3D anchorDirX, 
			List<Point3D> anchorPointsOutList = null
		)
		{
			// This value is later passed to Cos and Sin as the leg tilt, so it is zero for
			// straight L-shaped and default anchors.
			var hangingHeight = hangingParam.AnchorType == LiftingAnchorType.StraightAnchorLShapedLegs ||
			                    hangingParam.AnchorType == default(LiftingAnchorType) ? 0 :
				hangingParam.AnchorWidth / 2;

			var startPoint = initPartRefPoint.StartPoint;
			var endPoint = initPartRefPoint.EndPoint;

			var edgeVector =
				new Vector3D(startPoint.X - endPoint.X, 0, startPoint.Y - endPoint.Y);

			//ширина
			var width = edgeVector.Magnitude;

			//отступ левой привязки
			var lOffsetPercentage = hangingParam.Position == SquarePosition.Left ? hangingParam.OffsetFromMainReferLine / width : 1 - (hangingParam.OffsetFromMainReferLine / width);

			var endPoint3D = new Point3D(endPoint.X, 0, endPoint.Y);
			var startPoint3D = new Point3D(startPoint.X, 0, startPoint.Y);
			// Interpolates from endPoint toward startPoint. For example, with width 10 and offset
			// 2, Left gives a fraction of 0.2 and any other position gives 0.8.
			var start = new Point3D(endPoint3D.X + (startPoint3D.X - endPoint3D.X) * lOffsetPercentage,
				endPoint3D.Y + (startPoint3D.Y - endPoint3D.Y) * lOffsetPercentage,
				endPoint3D.Z + (startPoint3D.Z - endPoint3D.Z) * lOffsetPercentage);

			// These are unit-to-be directions from the reference point toward startPoint (left)
			// and endPoint (right), measured in the X/Z plane.
			var leftEdgesPoint = new Vector3D(startPoint.X - start.X, 0, startPoint.Y - start.Z);
			var rightEdgesPoint = new Vector3D(endPoint.X - start.X, 0, endPoint.Y - start.Z);

			// Bit 0x08 or 0x10 of the rotation direction passes both directions through
			// GetHorizontalChordPoint.
			if (((int)initPartRefPoint.AnchorRelativeToPartRotationDirection & 0x08) > 0 ||
			    ((int)initPartRefPoint.AnchorRelativeToPartRotationDirection & 0x10) > 0)
			{
				leftEdgesPoint = AuxiliaryMethods.GetHorizontalChordPoint(leftEdgesPoint);
				rightEdgesPoint = AuxiliaryMethods.GetHorizontalChordPoint(rightEdgesPoint);
			}

			// At a fraction of 1 or 0 the reference point sits on an edge end, so one direction
			// has zero length. It is rebuilt from the opposite direction.
			if (lOffsetPercentage.EqualWithDelta(1, 1e-10))
			{
				leftEdgesPoint = rightEdgesPoint;
				leftEdgesPoint = AuxiliaryMethods.GetHorizontalChordPoint(leftEdgesPoint);
			}
			else if (lOffsetPercentage.EqualWithDelta(0, 1e-10))
			{
				rightEdgesPoint = leftEdgesPoint;
				rightEdgesPoint = AuxiliaryMethods.GetHorizontalChordPoint(rightEdgesPoint);
			}

			rightEdgesPoint = MathExtentions.GetNormalization(rightEdgesPoint);
			leftEdgesPoint = MathExtentions.GetNormalization(leftEdgesPoint);

			// Multiplies the left direction by the vertical Y axis to get the normal that becomes
			// anchorDirX.
			var normOy = leftEdgesPoint * new Vector3D(0, 1, 0);

			//ориентация нормали (x)
			anchorDirX = MathExtentions.GetNormalization(normOy);
			
			if (hangingParam.AnchorType == LiftingAnchorType.StraightAnchorSingleBar)
			{
				anchorPointsOutList?.Add(start);

				return BuildSingleBarPolygon3D(hangingParam, anchorDirX, start);
			}

			// With tilt t and length L, a = L·cos t is the normal offset and b = L·sin t is the
			// offset along the edge. With t = 0, a = L and b = 0, so the legs run along the
			// normal into the member.
			var a = Math.Cos(hangingHeight) *
			        hangingParam.AnchorLength;
			var b = Math.Sin(hangingHeight) *
			        hangingParam.AnchorLength;
			// Worked case with tilt 0, AnchorLength 5 and MainBarOffset 3: a = 5, b = 0 and h = 3.
			// p1 lies 3 along the edge, and p2 lies 3 along the edge plus 5 along the normal.
			var h = hangingParam.MainBarOffset + b;

			var offsetDirY = rightEdgesPoint * h;
			// основная точка привязки
			var p1 = new Point3D(offsetDirY.DirectionX + start.X, offsetDirY.DirectionY + start.Y, offsetDirY.DirectionZ + start.Z);

			var offsetY = leftEdgesPoint * h;
			//вторая точка привязки
			var a1 = new Point3D(offsetY.DirectionX + start.X,
				offsetY.DirectionY + start.Y,
				offsetY.DirectionZ + start.Z);

			if (anchorPointsOutList != null)
			{
				anchorPointsOutList.Add(p1);
				anchorPointsOutList.Add(a1);
			}

			var offsetAngle = anchorDirX * a;

			// p2 and a2 are the top corners of the loop. Each leg runs from its corner through p1
			// or a1.
			var offsetDirY2 = rightEdgesPoint * hangingParam.MainBarOffset + offsetAngle;
			var p2 = new Point3D(offsetDirY2.DirectionX + start.X, offsetDirY2.DirectionY + start.Y, offsetDirY2.DirectionZ + start.Z);

			var offsetWithAcrWidthY = leftEdgesPoint * hangingParam.MainBarOffset + offsetAngle;
			var a2 =
				new Point3D(offsetWithAcrWidthY.DirectionX + start.X,
					offsetWithAcrWidthY.DirectionY + start.Y,
					offsetWithAcrWidthY.DirectionZ + start.Z);

			var rightLegDir = MathExtentions.GetNormalization(p1 - p2);
			var leftLegDir = MathExtentions.GetNormalization(a1 - a2);

			// Legs are extended by the transversal bar step, so a3 and a5 end that far beyond p1
			// and a1.
			var legLength = hangingParam.AnchorLength + hangingParam.TransversalBarsStep;
			rightLegDir = rightLegDir * legLength;
			leftLegDir = leftLegDir * legLength;

			var a3 = new Point3D(rightLegDir.DirectionX + p2.X, rightLegDir.DirectionY + p2.Y, rightLegDir.DirectionZ + p2.Z);
			var a5 = new Point3D(leftLegDir.DirectionX + a2.X, leftLegDir.DirectionY + a2.Y, leftLegDir.DirectionZ + a2.Z);

			// построение полигона подъемной петли в 3д
			var ad = new Polygon3D();

			// Point order is left leg end, left corner, right corner, right leg end, forming an
			// open polyline.
			ad.Add(new Point3D(a5));
			ad.Add(new Point3D(a2));
			ad.Add(new Point3D(p2));
			ad.Add(new Point3D(a3));

			// For L-shaped legs, each foot extends along its own edge direction. The left foot is
			// inserted first to keep the order continuous.
			if (hangingParam.AnchorType == LiftingAnchorType.StraightAnchorLShapedLegs ||
			    hangingParam.AnchorType == LiftingAnchorType.AngleAnchorLShapedLegs)
			{
				var r = rightEdgesPoint * hangingParam.AnchorLegLength;
				var l = leftEdgesPoint * hangingParam.AnchorLegLength;

				var r1 = new Point3D(r.DirectionX + a3.X, r.DirectionY + a3.Y, r.DirectionZ + a3.Z);

				var r2 = new Point3D(l.DirectionX + a5.X, l.DirectionY + a5.Y, l.DirectionZ + a5.Z);
				ad.Insert(0, new Point3D(r2));
				ad.Add(new Point3D(r1));
			}

			return ad;
		}

		/// <summary>
		/// Returns a two-point segment from pl3 to pl1, where pl1 is AnchorLength along normOy from
		/// startPoint and pl3 lies TransversalBarsStep past startPoint.
		/// </summary>
		private static IPolygon2D BuildPolygon2D(IHangingParam hangingParam,
			Vector normOy,
			Point startPoint)
		{
			var square = new Polygon2D();
			var pl1 = normOy * hangingParam.AnchorLength + startPoint;

			var direction = startPoint - pl1;
			// This normalization needs a nonzero normOy and a nonzero AnchorLength.
			direction.Normalize();
			direction = direction * (hangingParam.AnchorLength + hangingParam.TransversalBarsStep);

			var pl3 = direction + pl1;

			square.Add(pl3);
			square.Add(pl1);

			return square;
		}

		/// <summary>
		/// Mirrors BuildPolygon2D in 3D. barStart is AnchorLength along the normal, and barEnd lies
		/// TransversalBarsStep past start on the opposite side.
		/// </summary>
		private static IPolygon3D BuildSingleBarPolygon3D(IHangingParam hangingParam, 
			Vector3D normOyAngle, 
			Point3D start)
		{
			var poly = new Polygon3D();

			var barOffset = normOyAngle * hangingParam.AnchorLength;
			var barStart = new Point3D(barOffset.DirectionX + start.X, barOffset.DirectionY + start.Y, barOffset.DirectionZ + start.Z);

			var vector = start - barStart;
			vector = MathExtentions.GetNormalization(vector);
			vector = vector * (hangingParam.AnchorLength + hangingParam.TransversalBarsStep);

			var barEnd = new Point3D(vector.DirectionX + barStart.X, vector.DirectionY + barStart.Y, vector.DirectionZ + barStart.Z);

			poly.Add(new Point3D(barEnd));
			poly.Add(new Point3D(barStart));

			return poly;
		}
	}
}
