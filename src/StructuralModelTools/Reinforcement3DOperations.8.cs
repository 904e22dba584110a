using System;
using System.Collections.Generic;
using System.Linq;

using CI;
using CI.DataModel;

using CI.Geometry3D;
using CI.Mathematics;

using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
    /// <summary>
    /// The reinforcement3 d operations.
    /// </summary>
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Converts an arc-segment3D to a point-list.
        /// </summary>
        /// <param name="arc">
        /// The arc-Segment3D.
        /// </param>
        /// <param name="stepAngleDeg">
        /// The step angle in degree.
        /// </param>
        /// <param name="points">
        /// The result points.
        /// </param>
        /// <param name="distancesAlongPath">
        /// One Distance along path for each result point.
        /// </param>
        public static void ConvertArcSegment3DToPointList(IArcSegment3D arc, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            points = new List<IRebarPoint3D>();
            distancesAlongPath = new List<double>();
            if (stepAngleDeg.IsZero())
            {
                stepAngleDeg = 1d;
            }

            IPoint3D arcCenter = new Point3D();
            // The full-arc flag gives a full circle its whole sweep below; the call also writes the
            // arc centre into arcCenter.
            bool isFull = Transformations3D.IsFullArc3D(arc, ref arcCenter);
            Vector3D arcNormal = arc.CalculateNormalVector().Versor();
            double arcRadius = arc.Radius;
            Vector3D xAxis = arc.StartPoint.Subtract(arcCenter).Versor();
            Vector3D zAxis = arcNormal.Cross(xAxis).Versor();
            // The local frame has its origin at the arc centre and its X axis through the start
            // point, so the start angle is 0 by construction and every angle below is measured
            // from the start point.
            Matrix44 r0 = Matrix44.From(arcCenter, xAxis, zAxis);
            IPoint3D ep = r0.TransformToLCS(arc.EndPoint);
            IPoint3D cp = r0.TransformToLCS(arcCenter);
            double startAngle = 0.0;
            // Atan2 returns a value in (-PI, PI], so a negative result is moved into [0, 2*PI) to
            // keep the sweep in the arc direction, and a full arc sweeps the whole 2*PI.
            double endAngle = Math.Atan2(ep.GetY() - cp.GetY(), ep.GetX() - cp.GetX());
            if (endAngle < 0)
            {
                endAngle += 2 * Math.PI;
            }

            if (isFull || endAngle - startAngle > Math.PI * 2)
            {
                endAngle = startAngle + 2 * Math.PI;
            }

            double deltaAngle = endAngle - startAngle;
            double deltaAngleDeg = deltaAngle * 180.0 / Math.PI;
            // When the whole arc fits inside one step, only the two end points are emitted; the
            // second distance is the arc length, radius times the absolute swept angle.
            if (Math.Abs(deltaAngleDeg) <= stepAngleDeg)
            {
                points.Add(arc.StartPoint.Clone());
                distancesAlongPath.Add(0d);
                points.Add(arc.EndPoint.Clone());
                distancesAlongPath.Add(arcRadius * Math.Abs(deltaAngle));
                return;
            }

            // Number of segments, rounded up so no segment exceeds the step angle. Example: a 90
            // degree arc with a 20 degree step gives ceiling(4.5) = 5 segments of 18 degrees each,
            // so 4 inner points plus the two ends.
            int NPoints = (int)Math.Ceiling(Math.Abs(deltaAngleDeg) / stepAngleDeg);
            double stepAngle = deltaAngle / NPoints;
            points.Add(arc.StartPoint.Clone());
            distancesAlongPath.Add(0d);
            // Sample point on the local X axis at the arc radius; rotating the frame around the
            // normal sweeps it along the arc.
            IPoint3D p = Point3D.From(arcRadius, 0d, 0d);
            double distance = 0d;
            // Only NPoints - 1 inner points are generated because the exact end point is appended
            // after the loop, which avoids accumulated rotation error at the last point.
            for (int i = 0; i < NPoints - 1; ++i)
            {
                // The frame is rotated in place each pass, so the rotation accumulates: the i-th
                // point lies at (i + 1) * stepAngle from the start.
                r0.PreRotate(stepAngle, arcNormal);
                IPoint3D sop = r0.TransformToGCS(p);
                points.Add(sop.Clone());
                // The angle is accumulated with its sign and converted to a positive arc length
                // with Math.Abs, so distances always grow from 0 to radius * |deltaAngle|.
                distance += stepAngle;
                distancesAlongPath.Add(arcRadius * Math.Abs(distance));
            }

            points.Add(arc.EndPoint.Clone());
            distancesAlongPath.Add(arcRadius * Math.Abs(deltaAngle));
        }

        /// <summary>
        /// Converts an arc-segment3D to a point-list.
        /// </summary>
        /// <param name="arcCenterPoint">
        /// The arc center point.
        /// </param>
        /// <param name="arcStartPoint">
        /// The arc start point.
        /// </param>
        /// <param name="arcEndPoint">
        /// The arc end-Point.
        /// </param>
        /// <param name="arcNormal">
        /// The arc-Normal.
        /// </param>
        /// <param name="arcRadius">
        /// The arc-Radius.
        /// </param>
        /// <param name="stepAngleDeg">
        /// The step angle in degree.
        /// </param>
        /// <param name="points">
        /// The result points.
        /// </param>
        /// <param name="distancesAlongPath">
        /// One Distance along path for each result point.
        /// </param>
        public static void ConvertArcSegment3DToPointList(IPoint3D arcCenterPoint, IPoint3D arcStartPoint, IPoint3D arcEndPoint, Vector3D arcNormal, double arcRadius, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            points = new List<IRebarPoint3D>();
            distancesAlongPath = new List<double>();
            if (stepAngleDeg.IsZero())
            {
                stepAngleDeg = 1d;
            }

            Vector3D xAxis = arcStartPoint.Subtract(arcCenterPoint).Versor();
            Vector3D zAxis = arcNormal.Cross(xAxis).Versor();
            // Unlike the overload above, the frame is built with the supplied normal as its third
            // axis, so the caller's normal decides the direction in which angles are measured.
            Matrix44 r0 = Matrix44.From(arcCenterPoint, xAxis, zAxis, arcNormal);
            IPoint3D ep = r0.TransformToLCS(arcEndPoint);
            IPoint3D cp = r0.TransformToLCS(arcCenterPoint);
            double startAngle = 0.0;
            double deltaX = ep.GetX() - cp.GetX();
            double deltaY = ep.GetY() - cp.GetY();
            // An end point that coincides with the centre in the local XY plane has no defined
            // angle, so the method returns with both lists empty.
            if (Math.Abs(deltaX).IsZero() && Math.Abs(deltaY).IsZero())
            {
                return;
            }

            double endAngle = Math.Atan2(deltaY, deltaX);
            if (endAngle < 0)
            {
                endAngle += 2 * Math.PI;
            }

            if (endAngle - startAngle > Math.PI * 2)
            {
                endAngle = startAngle + 2 * Math.PI;
            }

            double deltaAngle = endAngle - startAngle;
            double deltaAngleDeg = deltaAngle * 180.0 / Math.PI;
            if (Math.Abs(deltaAngleDeg) <= stepAngleDeg)
            {
                points.Add(arcStartPoint.Clone());
                distancesAlongPath.Add(0d);
                points.Add(arcEndPoint.Clone());
                distancesAlongPath.Add(arcRadius * Math.Abs(deltaAngle));
                return;
            }

            int NPoints = (int)Math.Ceiling(Math.Abs(deltaAngleDeg) / stepAngleDeg);
            double stepAngle = deltaAngle / NPoints;
            points.Add(arcStartPoint.Clone());
            distancesAlongPath.Add(0d);
            IPoint3D p = Point3D.From(arcRadius, 0d, 0d);
            double distance = 0d;
            for (int i = 0; i < NPoints - 1; ++i)
            {
                r0.PreRotate(stepAngle, arcNormal);
                IPoint3D sop = r0.TransformToGCS(p);
                points.Add(sop.Clone());
                distance += stepAngle;
                distancesAlongPath.Add(arcRadius * Math.Abs(distance));
            }

            points.Add(arcEndPoint.Clone());
            distancesAlongPath.Add(arcRadius * Math.Abs(deltaAngle));
        }

        /// <summary>
        /// The convert rebar shape to point list.
        /// </summary>
        /// <param name="rebarShape">
        /// The rebar shape.
        /// </param>
        /// <param name="stepAngleDeg">
        /// The step angle deg.
        /// </param>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="distancesAlongPath">
        /// The distances along path.
        /// </param>
        public static void ConvertRebarShapeToPointList(IRebarShape rebarShape, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            // Both outputs stay null for a null shape, unlike the arc converters, which always
            // return lists.
            points = null;
            distancesAlongPath = null;
            if (rebarShape == null)
            {
                return;
            }

            ConvertPolyLine3DToPointList(rebarShape.PolyLine, stepAngleDeg, out points, out distancesAlongPath);
        }

        /// <summary>
        /// The convert rebar parent element to point list.
        /// </summary>
        /// <param name="rebarParentElement">
        /// The rebar parent element.
        /// </param>
        /// <param name="stepAngleDeg">
        /// The step angle deg.
        /// </param>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="pointsDistancesAlongPath">
        /// The points distances along path.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// Exception.
        /// </exception>
        public static void ConvertRebarParentElementToPointList(IRebarParentElementBase rebarParentElement, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> pointsDistancesAlongPath)
        {
            // A null parent element leaves both outputs null; an element of a type not listed
            // below throws instead.
            points = null;
            pointsDistancesAlongPath = null;

            if (rebarParentElement == null)
            {
                return;
            }

            if (rebarParentElement is IRebarParentElementPoint3D)
            {
                ConvertPoint3DToPointList(rebarParentElement.ParentElement as IPoint3D, out points, out pointsDistancesAlongPath);
            }
            else if (rebarParentElement is IRebarParentElementPolyline3D)
            {
                ConvertPolyLine3DToPointList(rebarParentElement.ParentElement as IPolyLine3D, stepAngleDeg, out points, out pointsDistancesAlongPath);
            }
            else if (rebarParentElement is IRebarParentElementMember1D)
            {
                ConvertMember1DToPointList(rebarParentElement.ParentElement as IMember1D, stepAngleDeg, out points, out pointsDistancesAlongPath);
            }
            else if (rebarParentElement is ISpanRebarParentElementDesignMember)
            {
                // The 'as' cast is to the concrete class, so an element that implements only the
                // interface reaches the converter as null and yields empty lists.
                var rebarParentElementDesignMember = rebarParentElement as SpanRebarParentElementDesignMember;
                ConvertSpanRebarParentElementDesignMemberToPointList(rebarParentElementDesignMember, stepAngleDeg, out points, out pointsDistancesAlongPath);
            }
            else if (rebarParentElement is IRebarParentElementDesignMember)
            {
                var rebarParentElementDesignMember = rebarParentElement as IRebarParentElementDesignMember;
                ConvertDesignMemberToPointList(rebarParentElementDesignMember, stepAngleDeg, out points, out pointsDistancesAlongPath);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The convert point 3 d to point list.
        /// </summary>
        /// <param name="point3D">
        /// The point 3 d.
        /// </param>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="distancesAlongPath">
        /// The distances along path.
        /// </param>
        public static void ConvertPoint3DToPointList(IPoint3D point3D, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            points = new List<IRebarPoint3D>();
            distancesAlongPath = new List<double>();
            // A single point has a path length of zero, so the one distance is 0.
            points.Add(point3D.Clone());
            distancesAlongPath.Add(0);
        }

        /// <summary>
        /// The convert span element to point list.
        /// </summary>
        /// <param name="spanElement">
        /// The span element.
        /// </param>
        /// <param name="stepAngleDeg">
        /// The step angle deg.
        /// </param>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="distancesAlongPath">
        /// The distances along path.
        /// </param>
        public static void ConvertSpanElementToPointList(ISpanElement spanElement, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            // Only the two ends of the inner segment are used; the step angle has no effect, and
            // the distance is the straight chord between them.
            points = new List<IRebarPoint3D>();
            distancesAlongPath = new List<double>();
            double distanceAlongPath = 0d;
            IPoint3D startPoint = spanElement.SegmentInner.StartPoint;
            points.Add(startPoint.Clone());
            distancesAlongPath.Add(0);
            IPoint3D endPoint = spanElement.SegmentInner.EndPoint;
            points.Add(endPoint.Clone());
            distanceAlongPath += startPoint.DistanceTo(endPoint);
            distancesAlongPath.Add(distanceAlongPath);
        }

        /// <summary>
        /// The convert span elements to point list.
        /// </summary>
        /// <param name="member1D">
        /// The member 1 d.
        /// </param>
        /// <param name="stepAngleDeg">
        /// The step angle deg.
        /// </param>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="distancesAlongPath">
        /// The distances along path.
        /// </param>
        public static void ConvertSpanElementsToPointList(IMember1D member1D, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            // The spans are chained end to end; spans[0] throws when the member has no spans.
            var spans = GetSpanElementsAlongLongitudinal(Model.Instance, member1D, true);
            points = new List<IRebarPoint3D>();
            distancesAlongPath = new List<double>();
            double distanceAlongPath = 0d;
            IPoint3D startPoint = spans[0].SegmentInner.StartPoint;
            points.Add(startPoint.Clone());
            distancesAlongPath.Add(0);
            foreach (var span in spans)
            {
                ISegment3D segment = span.SegmentInner;
                points.Add(segment.EndPoint.Clone());
                // Each step measures the straight distance from the previous end point, so the
                // total is a polyline length through the span end points. Example: ends at 0, 4
                // and 10 along a line give distances 0, 4, 10.
                distanceAlongPath += startPoint.DistanceTo(segment.EndPoint);
                distancesAlongPath.Add(distanceAlongPath);
                // The end of this span becomes the start of the next one, so the spans are assumed
                // to be ordered and contiguous along the member.
                startPoint = segment.EndPoint;
            }
        }

        /// <summary>
        /// The convert span to point list.
        /// </summary>
        /// <param name="spanElement">
        /// The span element.
        /// </param>
        /// <param name="stepAngleDeg">
        /// The step angle deg.
        /// </param>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="distancesAlongPath">
        /// The distances along path.
        /// </param>
        public static void ConvertSpanToPointList(ISpanElement spanElement, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            points = null;
            distancesAlongPath = null;
            ConvertSpanElementToPointList(spanElement, stepAngleDeg, out points, out distancesAlongPath);
        }

        /// <summary>
        /// The convert span rebar parent element design member to point list.
        /// </summary>
        /// <param name="rebarParentElementDesignMember">
        /// The rebar parent element design member.
        /// </param>
        /// <param name="stepAngleDeg">
        /// The step angle deg.
        /// </param>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="distancesAlongPath">
        /// The distances along path.
        /// </param>
        public static void ConvertSpanRebarParentElementDesignMemberToPointList(SpanRebarParentElementDesignMember rebarParentElementDesignMember, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            points = new List<IRebarPoint3D>();
            distancesAlongPath = new List<double>();
            if (rebarParentElementDesignMember == null)
            {
                return;
            }

            double dist = 0d;
            IStructureLongitudinal span = rebarParentElementDesignMember.GetSpanElement;
            IMember1D member1D = rebarParentElementDesignMember.GetMember1D;
            // Without a member there is nothing to look the span up in, and both lists are
            // returned empty.
            if (member1D != null)
            {
                // FirstOrDefault gives null when no span of the member equals the stored span, and
                // ConvertSpanElementToPointList then dereferences it.
                var span1 = GetSpanElementsAlongLongitudinal(Model.Instance, member1D, true).FirstOrDefault(x => x.Equals(span));
                ConvertSpanToPointList(span1, stepAngleDeg, out var points1, out var distancesAlongPath1);
                // Shifts the span distances by the running offset; dist is 0 on entry, so the
                // first span keeps its own distances.
                for (int i = 0; i < distancesAlongPath1.Count; i++)
                {
                    distancesAlongPath1[i] += dist;
                }

                points.AddRange(points1);
                distancesAlongPath.AddRange(distancesAlongPath1);
                // Records the last distance as the running offset for appending further spans.
                dist = distancesAlongPath1[distancesAlongPath1.Count - 1];
            }
        }
    }
}
