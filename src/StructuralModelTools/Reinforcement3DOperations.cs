/*
 * Adds hook geometry to rebar polylines. AndHookBendEnd copies a polyline made of line segments
 * and appends the hook segments returned by CreateHookBendSegments at its last end point.
 * CreateHookBend builds one straight hook segment from a rebar point: it steps along the rebar
 * direction, then rotates twice. Both methods change their input, by replacing the polyline's last
 * end point or by setting BendingRadius on the given point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.BasicTypes;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using CI.StructuralElements.Code;
using System.Diagnostics.CodeAnalysis;

namespace StructuralModelTools
{
    /// <summary>
    /// Reinforcement 3D methods.
    /// </summary>
    public static partial class Reinforcement3DOperations
    {
        
        internal static IPolyLine3D AndHookBendEnd(IPolyLine3D geometry, IRebarHookBend endHook, bool addBend, double arcStepAngleBendDeg)
        {
            // A null or empty polyline, or a missing hook, returns the input unchanged.
            if (null == geometry || geometry.Count() < 1)
                return geometry;

            if (null == endHook)
                return geometry;

            // Wraps a plain end point in a RebarPoint3D in place, so the hook code receives a
            // point that can carry bending data; this changes the caller's polyline.
            if (!(geometry[geometry.Count() - 1].EndPoint is IRebarPoint3D))
            {
                geometry[geometry.Count() - 1].EndPoint = new RebarPoint3D(geometry[geometry.Count() - 1].EndPoint);
            }
            IRebarPoint3D lastPoint = geometry[geometry.Count() - 1].EndPoint as IRebarPoint3D;
            IPoint3D lastButOnePoint = geometry[geometry.Count() - 1].StartPoint;

            // The value 2 asks for the end-of-bar orientation, as in CreateHookBend, where 2 makes
            // a segment start at the rebar point.
            List<ISegment3D> arc = CreateHookBendSegments(lastPoint, lastButOnePoint, endHook, 2, addBend, arcStepAngleBendDeg);

            IPolyLine3D res = new PolyLine3D();
            for (int i = 0; i < geometry.Count(); i++)
            {
                // Only line segments are supported; any other segment type, in the polyline or the
                // hook, throws NotImplementedException.
                if (geometry[i] is ILineSegment3D == false)
                    throw new NotImplementedException();
                res.Add(geometry[i]);
            }

            if (null != arc)
            {
                for (int i = 0; i < arc.Count; i++)
                {
                    if (arc[i] is ILineSegment3D == false)
                        throw new NotImplementedException();

                    res.Add(arc[i]);
                }
            }
            return res;
        }

        internal static ILineSegment3D CreateHookBend(IRebarPoint3D fisrtPoint, IPoint3D secondPoint, IRebarHookBend hook, byte isStartEnd)
        {
            if (null == fisrtPoint || null == secondPoint)
                return null;

            if (null == hook)
                return null;

            // Direction of the rebar.
            IRebarPoint3D fromPoint = fisrtPoint;
            IPoint3D toPoint = secondPoint;

            // Sets the fillet radius on the caller's point, not on a copy.
            fromPoint.BendingRadius = hook.FilletRadius;

            Vector3D dirPoints = (new Vector3D(toPoint, fromPoint)).GetNormalized();
            Vector3D bentVect = (hook.Direction).GetNormalized();

            // An internal hook reverses the rebar direction, so the hook is built back along the
            // bar.
            if (hook.IsInternal)
            {
                dirPoints.X = -dirPoints.X;
                dirPoints.Y = -dirPoints.Y;
                dirPoints.Z = -dirPoints.Z;
            }
            // If the hook direction is parallel to the bar, the X, Y and Z axes are tried in turn
            // as the bend reference.
            if (dirPoints.IsParallelTo(bentVect, 1e-10))
            {
                bentVect = new Vector3D(1, 0, 0);
                if (dirPoints.IsParallelTo(bentVect, 1e-10))
                {
                    bentVect = new Vector3D(0, 1, 0);
                    if (dirPoints.IsParallelTo(bentVect, 1e-10))
                    {
                        bentVect = new Vector3D(0, 0, 1);
                        if (dirPoints.IsParallelTo(bentVect, 1e-10))
                            throw new Exception("Probably a coordinate system error.");
                    }
                }
            }
            IMatrix44 transMatrix = Matrix44.Get3DTransformation(fromPoint, dirPoints, bentVect);
            Point3D startBendPoint = new Point3D(fromPoint);
            Vector3D length;
            length = dirPoints.GetNormalized();

            // The hook length RadiusTo is laid along the bar direction before any bending.
            startBendPoint.Move3D(length, hook.RadiusTo);

            RebarPoint3D endBendPoint = new RebarPoint3D(GeomOperation.Rotate(startBendPoint, fromPoint, transMatrix.AxisZ, hook.BendAngle));
            endBendPoint.BendingRadius = 0;

            // A second rotation about the bar axis turns the hook by RotationAngle; the
            // coordinates are copied back so the result stays a RebarPoint3D with zero radius.
            IPoint3D movedToPoint = GeomOperation.Rotate(endBendPoint, fromPoint, dirPoints, hook.RotationAngle);

            endBendPoint.X = movedToPoint.X;
            endBendPoint.Y = movedToPoint.Y;
            endBendPoint.Z = movedToPoint.Z;

            ILineSegment3D result = null;
            // 1 gives a segment ending at the rebar point (bar start), 2 a segment starting there;
            // other values throw.
            if (1 == isStartEnd)
            {
                result = new LineSegment3D(endBendPoint, fromPoint);
            }
            else if (2 == isStartEnd)
            {
                result = new LineSegment3D(fromPoint, endBendPoint);
            }
            else
                throw new Exception("The argument is not properly specified.");

            return result;
        }

    }
}
