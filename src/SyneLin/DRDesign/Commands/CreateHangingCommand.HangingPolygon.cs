/*
 * Builds the 2D outline of a lifting anchor placed on a member edge. A point on the edge is found
 * from the placement distance. Unit vectors along the edge and a perpendicular direction are
 * derived from that point, and the anchor legs are laid out from them. Single-bar anchors are
 * handed to BuildPolygon2D; other types get a two-legged outline, with feet added for L-shaped
 * legs. The caller gets the direction through the out parameter and, if a list is passed, the
 * points where the anchor meets the edge.
 */
using CI.BasicTypes.Collections.Generic;
using CI.Common.Serialization;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Selection;
using GALVENO.Prestress;
using GALVENO.Prestress.Calculations;
using CI.ServicesCommon.Messageing;
using CI.StructuralElements;
using SyneLin.DRDesign.CreateObject;
using SyneLin.DRDesign.Desergn;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SyneLin.DRDesign.Commands
{
    public sealed partial class CreateHangingCommand : DRDesignCommandBase
    {
        private static IPolygon2D CreateHangingPolygon(
             IHangingParam hangingParam,
        MemberPartEdgeData edgeData,
        out Vector direction,
        List<Point> points = null
        )
        {
            double h;
            // Straight anchors have no leg tilt; other types lean each leg by half the angle,
            // which Math.Cos and Math.Sin below read as radians.
            if(hangingParam.HangingAnchorType == LiftingAnchorType.StraightAnchorLShapedLegs || hangingParam.HangingAnchorType == LiftingAnchorType.StraightAnchorSingleBar)
            {
                h = 0;
            }

            else
            {
                h = hangingParam.Angle / 2;
            }
            Vector v1;
            Point p1Start = edgeData.CurveStart;
            v1 = new Vector(p1Start.X - edgeData.CurveEnd.X, p1Start.Y - edgeData.CurveEnd.Y);
            double l = v1.Length;
            // The ratio is the placement distance as a fraction of the edge length, and
            // FromTopToBot uses its complement; e.g. distance 200 on an edge of length 1000 gives
            // 0.2, or 0.8 for FromTopToBot.
            double ratioH = hangingParam.PlacementDistance / l;
            if (hangingParam.HangingPlacementType == DrReBarTypPlacement.FromTopToBot)
                ratioH = 1 - hangingParam.PlacementDistance / l;
            var p1 = edgeData.CurveEnd;
            var p2 = edgeData.CurveStart;
            var insertPoint = p1.Pos(ref p2, ratioH);
            double xOffset1 = edgeData.CurveStart.X - insertPoint.X;
            double yOffset1 = edgeData.CurveStart.Y - insertPoint.Y;
            var startVec = new Vector(xOffset1, yOffset1);
            double xOffset2 = edgeData.CurveEnd.X - insertPoint.X;
            double yOffset2 = edgeData.CurveEnd.Y - insertPoint.Y;
            var endVec = new Vector(xOffset2, yOffset2);
            // Bit flags 8 or 16 of the placement line reverse both vectors, which also flips the
            // perpendicular direction built from startVec below.
            if (((int)edgeData.PlacementLine & 8) > 0 || ((int)edgeData.PlacementLine & 16) > 0)
            {
                startVec.Negate();
                endVec.Negate();
            }

            // The code treats ratios 1 and 0 as the edge ends, where one offset vector would have
            // zero length and could not be normalized, so it is rebuilt as the opposite of the
            // other.
            if(MathHelper.IsEqual(ratioH, 1))
            {
                startVec = endVec;
                startVec.Negate();
            }
            else if(MathHelper.IsEqual(ratioH, 0))
            {
                endVec = startVec;
                endVec.Negate();
            }

            endVec.Normalize();
            startVec.Normalize();
            // The direction is startVec turned 90 degrees counterclockwise.
            direction = new Vector(-startVec.Y, startVec.X);
            direction.Normalize();
            if (hangingParam.HangingAnchorType == LiftingAnchorType.StraightAnchorSingleBar)
            {
                if(points != null)
                    points.Add(insertPoint);

                return BuildPolygon2D(hangingParam, direction, insertPoint);
            }


            // ld1 is the leg's reach along the direction and ld2 its sideways spread, so bs and bt
            // are where the tilted legs cross the edge line, OverlandSize plus ld2 out from the
            // insert point.
            double ld1 = Math.Cos(h) * hangingParam.LowerLength;
            double ld2 = Math.Sin(h) * hangingParam.LowerLength;
            double t2 = hangingParam.OverlandSize + ld2;
            Point bs = insertPoint + endVec * t2;
            Point bt = insertPoint + startVec * t2;
            if (points != null)
            {
                points.Add(bs);
                points.Add(bt);
            }

            var offset = direction * ld1;
            Point p3 = insertPoint + (endVec * hangingParam.OverlandSize + offset);
            Point p4 = insertPoint + (startVec * hangingParam.OverlandSize + offset);
            // Each leg runs from its top corner through its edge crossing for LowerLength plus
            // UpperLength; with h zero, LowerLength 100 and UpperLength 60, a leg starts 100 off
            // the edge and ends 60 beyond it.
            var v = bs - p3;
            v.Normalize();
            var v2 = bt - p4;
            v2.Normalize();
            double len = hangingParam.LowerLength + hangingParam.UpperLength;
            v = v * len;
            v2 = v2 * len;
            var p3Next = p3 + v;
            var p5 = p4 + v2;
            var polygon = new Polygon2D();
            // Open outline from leg end to leg end; for L-shaped legs a foot is added before the
            // first vertex and after the last.
            polygon.Add(p5);
            polygon.Add(p4);
            polygon.Add(p3);
            polygon.Add(p3Next);
            if (hangingParam.HangingAnchorType == LiftingAnchorType.StraightAnchorLShapedLegs || hangingParam.HangingAnchorType == LiftingAnchorType.AngleAnchorLShapedLegs)
            {
                // Feet run along the edge vectors, outward from each leg end.
                Vector v3 = endVec * hangingParam.LeftBranchLength;
                Vector v4 = startVec * hangingParam.LeftBranchLength;
                var p7 = p3Next + v3;
                var p8 = p5 + v4;
                polygon.Insert(0, p8);
                polygon.Add(p7);
            }

            return polygon;
        }
    }
}
