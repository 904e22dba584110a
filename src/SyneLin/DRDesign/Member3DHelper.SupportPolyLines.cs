/*
 * Builds closed four-sided outlines for supports placed on one edge of a member's cross-section,
 * each returned with the edge's perpendicular direction. Each method fetches the edge's start and
 * end points from the model and places two corner points along the edge, measured from the end
 * chosen by EdgeOrientation. It then pushes copies of those corners along the perpendicular and
 * asks the cross-section about the midpoint of that outer side. When that call returns true, the
 * outer corners are mirrored to the opposite side of the edge. A null result means the member
 * line, its geometry or its edge data is missing.
 */
using System;
using System.Windows;

using CI.Geometry2D;
using CI.Math;
using CI.StructuralElements;

namespace SyneLin.DRDesign
{
   public static partial class Member3DHelper
   {
      /// <summary>
      /// Outline of a rectangular bearing plate: Height runs along the edge, and
      /// DistanceInPerpendicularDirection runs away from it.
      /// </summary>
      public static Tuple<IPolyLine2D, Vector> GetBearingPlatePolyLine(IDRModel3D model, IRectBearingPlateParam param)
      {
         var geom = param.MemberLineID.MemberGeometry2D();
         if (param.MemberLineID == null || geom == null)
            return null;

         // Edge data is always requested unreversed, so StartPoint and EndPoint follow the
         // section's own edge order.
         bool reverse = false;
         var memberData = model.GetMemberPartEdgeData(param.MemberLineID.MemberSection(),
                                                      param.MemberPartEdgeIndex, reverse);
         if (memberData == null)
            return null;

         // The plate is centred on EccentricityY. For example, with EccentricityY 100 and Height
         // 40, the corners sit at 80 and 120 along the edge from the chosen end.
         double yZeroOffset = param.EccentricityY - param.Height / 2;
         var zeroPoint = param.EdgeOrientation == EdgeOrientationType.FromEnd
            ? memberData.EndPoint.MovedPointAlongLine(memberData.StartPoint, yZeroOffset)
            : memberData.StartPoint.MovedPointAlongLine(memberData.EndPoint, yZeroOffset);

         var zeroPointLast = param.EdgeOrientation == EdgeOrientationType.FromEnd
            ? memberData.EndPoint.MovedPointAlongLine(memberData.StartPoint, yZeroOffset + param.Height)
            : memberData.StartPoint.MovedPointAlongLine(memberData.EndPoint, yZeroOffset + param.Height);

         // The edge vector is normalized, so the perpendicular offsets below are in model length
         // units rather than scaled by the edge length.
         var edgeDirection = new Vector((memberData.EndPoint.X - memberData.StartPoint.X),
                                 (memberData.EndPoint.Y - memberData.StartPoint.Y));
         edgeDirection.Normalize();
         var normalDirection = edgeDirection.Perpendicular();
         var pp1 = zeroPoint + normalDirection * param.DistanceInPerpendicularDirection;
         var pp2 = zeroPointLast + normalDirection * param.DistanceInPerpendicularDirection;

         bool hasPlane = true;
         // Only the midpoint of the outer side is tested. The ref argument may change ip, but ip
         // is not read again.
         Point ip = new Point((pp1.X + pp2.X) / 2, (pp1.Y + pp2.Y) / 2);

         // If the cross-section call reports true for that midpoint, the outer corners are rebuilt
         // on the other side of the edge at the same distance.
         if (model.CreateCrossSectionEngine().GetCrossSection(param.MemberLineID.MemberSection()).GetInternalPoint(ref ip, hasPlane, 1e-06))
         {
            pp1 = zeroPoint - normalDirection * param.DistanceInPerpendicularDirection;
            pp2 = zeroPointLast - normalDirection * param.DistanceInPerpendicularDirection;
         }

         // Vertices go zeroPoint, outer corner 1, outer corner 2, zeroPointLast, then back to
         // zeroPoint, so the outline is closed explicitly.
         var polyline = new PolyLine2D();
         polyline.StartPoint = zeroPoint;
         polyline.Segments.Add(new LineSegment2D(pp1));
         polyline.Segments.Add(new LineSegment2D(pp2));
         polyline.Segments.Add(new LineSegment2D(zeroPointLast));
         polyline.Segments.Add(new LineSegment2D(zeroPoint));

         // The returned vector is normalDirection as computed before the side test, whether or not
         // the corners were mirrored.
         return Tuple.Create(polyline as IPolyLine2D, new Vector(normalDirection.X, normalDirection.Y));
      }

      /// <summary>
      /// Same construction as the bearing plate, but without a size along the edge or a scaled
      /// perpendicular distance.
      /// </summary>
      public static Tuple<IPolyLine2D, Vector> GetHangingSupportPolyLine(IDRModel3D model, IHangingParam param)
      {
         var geom = param.MemberLineID.MemberGeometry2D();
         if (param.MemberLineID == null || geom == null)
            return null;

         bool reverse = false;
         var memberData = model.GetMemberPartEdgeData(param.MemberLineID.MemberSection(),
                                                      param.MemberPartEdgeIndex, reverse);
         if (memberData == null)
            return null;

         // The offset is EccentricityY alone, with no half-size subtracted, and both corners below
         // are computed from this same offset.
         double yZeroOffset = param.EccentricityY;
         var zeroPoint = param.EdgeOrientation == EdgeOrientationType.FromEnd
            ? memberData.EndPoint.MovedPointAlongLine(memberData.StartPoint, yZeroOffset)
            : memberData.StartPoint.MovedPointAlongLine(memberData.EndPoint, yZeroOffset);

         var zeroPointLast = param.EdgeOrientation == EdgeOrientationType.FromEnd
            ? memberData.EndPoint.MovedPointAlongLine(memberData.StartPoint, yZeroOffset)
            : memberData.StartPoint.MovedPointAlongLine(memberData.EndPoint, yZeroOffset);

         var edgeDirection = new Vector((memberData.EndPoint.X - memberData.StartPoint.X),
                                 (memberData.EndPoint.Y - memberData.StartPoint.Y));
         edgeDirection.Normalize();
         var normalDirection = edgeDirection.Perpendicular();
         // normalDirection is not scaled here, so the outer corners lie one length unit from the
         // edge.
         var pp1 = zeroPoint + normalDirection;
         var pp2 = zeroPointLast + normalDirection;

         bool hasPlane = true;
         Point ip = new Point((pp1.X + pp2.X) / 2, (pp1.Y + pp2.Y) / 2);

         if (model.CreateCrossSectionEngine().GetCrossSection(param.MemberLineID.MemberSection()).GetInternalPoint(ref ip, hasPlane, 1e-06))
         {
            pp1 = zeroPoint - normalDirection;
            pp2 = zeroPointLast - normalDirection;
         }

         var polyline = new PolyLine2D();
         polyline.StartPoint = zeroPoint;
         polyline.Segments.Add(new LineSegment2D(pp1));
         polyline.Segments.Add(new LineSegment2D(pp2));
         polyline.Segments.Add(new LineSegment2D(zeroPointLast));
         polyline.Segments.Add(new LineSegment2D(zeroPoint));

         return Tuple.Create(polyline as IPolyLine2D, new Vector(normalDirection.X, normalDirection.Y));
      }

      /// <summary>
      /// Outline of a distributed point support: Width runs along the edge and Depth runs
      /// perpendicular to it.
      /// </summary>
      public static Tuple<IPolyLine2D, Vector> GetPointSupportDistributedPolyLine(IDRModel3D model, IPointSupportDistributedParam param)
      {
         var geom = param.MemberLineID.MemberGeometry2D();
         if (param.MemberLineID == null || geom == null)
            return null;

         bool reverse = false;
         var memberData = model.GetMemberPartEdgeData(param.MemberLineID.MemberSection(),
                                                      param.MemberPartEdgeIndex, reverse);
         if (memberData == null)
            return null;

         // The support is centred on EccentricityY. For example, with EccentricityY 50 and Width
         // 20, the corners sit at 40 and 60 from the chosen end.
         double yZeroOffset = param.EccentricityY - param.Width / 2;
         var zeroPoint = param.EdgeOrientation == EdgeOrientationType.FromEnd
            ? memberData.EndPoint.MovedPointAlongLine(memberData.StartPoint, yZeroOffset)
            : memberData.StartPoint.MovedPointAlongLine(memberData.EndPoint, yZeroOffset);

         var zeroPointLast = param.EdgeOrientation == EdgeOrientationType.FromEnd
            ? memberData.EndPoint.MovedPointAlongLine(memberData.StartPoint, yZeroOffset + param.Width)
            : memberData.StartPoint.MovedPointAlongLine(memberData.EndPoint, yZeroOffset + param.Width);

         var edgeDirection = new Vector((memberData.EndPoint.X - memberData.StartPoint.X),
                                 (memberData.EndPoint.Y - memberData.StartPoint.Y));
         edgeDirection.Normalize();
         var normalDirection = edgeDirection.Perpendicular();
         // Depth sets how far the outer side lies from the edge. It is mirrored by the same side
         // test used for the other supports.
         var pp1 = zeroPoint + normalDirection * param.Depth;
         var pp2 = zeroPointLast + normalDirection * param.Depth;

         bool hasPlane = true;
         Point ip = new Point((pp1.X + pp2.X) / 2, (pp1.Y + pp2.Y) / 2);

         if (model.CreateCrossSectionEngine().GetCrossSection(param.MemberLineID.MemberSection()).GetInternalPoint(ref ip, hasPlane, 1e-06))
         {
            pp1 = zeroPoint - normalDirection * param.Depth;
            pp2 = zeroPointLast - normalDirection * param.Depth;
         }

         var polyline = new PolyLine2D();
         polyline.StartPoint = zeroPoint;
         polyline.Segments.Add(new LineSegment2D(pp1));
         polyline.Segments.Add(new LineSegment2D(pp2));
         polyline.Segments.Add(new LineSegment2D(zeroPointLast));
         polyline.Segments.Add(new LineSegment2D(zeroPoint));

         return Tuple.Create(polyline as IPolyLine2D, new Vector(normalDirection.X, normalDirection.Y));
      }
   }
}
