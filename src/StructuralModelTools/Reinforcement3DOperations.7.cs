using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
    /// <summary>
    /// Static class that provides auxiliary methods for operations with 3D reinforcement objets.
    /// </summary>
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// The method that converts <paramref name="source"/> into <see cref="IPolyLine2D"/> in YZ coordinate system.
        /// </summary>
        /// <param name="source"><see cref="IRebarPolyLine3D"/> that should be converted.</param>
        /// <returns>Returns the <see cref="IPolyLine2D"/> converted from geometry of <paramref name="source"/> in YZ coordinate system.
        /// Returns null, if the <paramref name="source"/> is null or it has 0 <see cref="IRebarSegment3DBase"/>s.</returns>
        public static IPolyLine2D ConvertRebarPolyLine3DToPolyLine2D_YZ(IRebarPolyLine3D source)
        {
            if (source == null)
            {
                return null;
            }

            var rebarSegments = source.GetListOfRebarSegments();
            // A polyline with no segments returns null instead of a start point that has no
            // segments after it.
            if (rebarSegments.Count() <= 0)
            {
                return null;
            }

            PolyLine2D polyLine2D = new PolyLine2D();
            var startPoint = source.GetInitialPoint();
            // Only Y and Z are kept, so Y goes to the first 2D axis and Z to the second, and X is
            // dropped.
            polyLine2D.StartPoint = new IdaComPoint2D(startPoint.GetY_mm(), startPoint.GetZ_mm());

            foreach (var segmentBase in rebarSegments)
            {
                if (segmentBase is IRebarSegment3DLine)
                {
                    // A line segment stores only its end point, and its start is the end of the
                    // previous segment or the polyline start point.
                    var point = (segmentBase as IRebarSegment3DLine).GetCalc_Point();
                    LineSegment2D line2D = new LineSegment2D(new IdaComPoint2D(point.GetY_mm(), point.GetZ_mm()));
                    polyLine2D.Segments.Add(line2D);
                }
                else if (segmentBase is IRebarSegment3DArc3Pts)
                {
                    var arcSegment = segmentBase as IRebarSegment3DArc3Pts;
                    var endPoint = (segmentBase as IRebarSegment3DArc3Pts).GetCalc_Point();
                    IdaComPoint2D idaCompEndPoint = new IdaComPoint2D(endPoint.GetY_mm(), endPoint.GetZ_mm());
                    IPoint3D midPoint = arcSegment.GetMidPoint();
                    IdaComPoint2D idaCompMidPoint = new IdaComPoint2D(midPoint.GetY_mm(), midPoint.GetZ_mm());
                    // An arc is stored as its end point and mid point, and its start comes from
                    // the previous segment, just as it does for lines.
                    CircularArcSegment2D caSegment = new CircularArcSegment2D(idaCompEndPoint, idaCompMidPoint);
                    polyLine2D.Segments.Add(caSegment);
                }
                else
                {
                    // Any segment type other than a line or a three point arc stops the conversion
                    // instead of being skipped.
                    throw new NotSupportedException();
                }
            }

            return polyLine2D;
        }

        /// <summary>
        /// The method that converts <paramref name="source"/> into <see cref="IPolyLine2D"/> in ZY coordinate system.
        /// </summary>
        /// <param name="source"><see cref="IRebarPolyLine3D"/> that should be converted.</param>
        /// <returns>Returns the <see cref="IPolyLine2D"/> converted from geometry of <paramref name="source"/> in ZY coordinate system.
        /// Returns null, if the <paramref name="source"/> is null or it has 0 <see cref="IRebarSegment3DBase"/>s.</returns>
        public static IPolyLine2D ConvertRebarPolyLine3DToPolyLine2D_ZY(IRebarPolyLine3D source)
        {
            if (source == null)
            {
                return null;
            }

            var rebarSegments = source.GetListOfRebarSegments();
            if (rebarSegments.Count() <= 0)
            {
                return null;
            }

            PolyLine2D polyLine2D = new PolyLine2D();
            var startPoint = source.GetInitialPoint();
            // The axes are swapped compared with the YZ version: Z goes to the first 2D axis and Y
            // to the second, which mirrors the shape about the diagonal.
            polyLine2D.StartPoint = new IdaComPoint2D(startPoint.GetZ_mm(), startPoint.GetY_mm());

            foreach (var segmentBase in rebarSegments)
            {
                if (segmentBase is IRebarSegment3DLine)
                {
                    var point = (segmentBase as IRebarSegment3DLine).GetCalc_Point();
                    LineSegment2D line2D = new LineSegment2D(new IdaComPoint2D(point.GetZ_mm(), point.GetY_mm()));
                    polyLine2D.Segments.Add(line2D);
                }
                else if (segmentBase is IRebarSegment3DArc3Pts)
                {
                    var arcSegment = segmentBase as IRebarSegment3DArc3Pts;
                    var endPoint = (segmentBase as IRebarSegment3DArc3Pts).GetCalc_Point();
                    IdaComPoint2D idaCompEndPoint = new IdaComPoint2D(endPoint.GetZ_mm(), endPoint.GetY_mm());
                    IPoint3D midPoint = arcSegment.GetMidPoint();
                    IdaComPoint2D idaCompMidPoint = new IdaComPoint2D(midPoint.GetZ_mm(), midPoint.GetY_mm());
                    CircularArcSegment2D caSegment = new CircularArcSegment2D(idaCompEndPoint, idaCompMidPoint);
                    polyLine2D.Segments.Add(caSegment);
                }
                else
                {
                    throw new NotSupportedException();
                }
            }

            return polyLine2D;
        }

        /// <summary>
        /// Converts <see cref="IRebarShape"/> into <see cref="IPolyLine3D"/>.
        /// </summary>
        /// <param name="rebarShape">
        /// The source <see cref="IRebarShape"/>.
        /// </param>
        /// <param name="offsideSamePoints">
        /// If true, the geometry with coincident points is offset using <paramref name="rebarDiameter"/>.
        /// if false, <paramref name="rebarDiameter"/> is ignored.
        /// </param>
        /// <param name="rebarDiameter">The rebar diameter.</param>
        /// <param name="offsideDirection">
        /// The direction in which the geometry is offset.
        /// </param>
        /// <param name="offsideValue">
        /// The value of offset.
        /// </param>
        /// <param name="stepAngleDeg">
        /// Angle in DEG that divides the arc segments of the geometry.
        /// </param>
        /// <param name="addHooks">If true, hooks will be added. The shape
        /// of hooks is defined by <paramref name="rebarShape"/>.
        /// If false, hooks will be ignored.</param>
        /// <param name="addBend">
        /// If true, <paramref name="rebarShape"/> will be converted to bent
        /// reinforcement. Uses a method
        /// <see cref="Reinforcement3DOperations.ConvertPolyLine3DToRebarGeometry(IPolyLine3D, bool, CI.StructModel.Structure.IRebarHookBase, CI.StructModel.Structure.IRebarHookBase, bool, double, double)"/>
        /// </param>
        /// <param name="radiusBendAll">
        /// Radius of bent reinforcement all corners of <paramref name="rebarShape"/>
        /// </param>
        /// <param name="arcStepAngleBendDeg">
        /// Angle divides the bent part of polyline to arcs. This value is in DEG.
        /// </param>
        /// <returns>
        /// Returns corresponding <see cref="IPolyLine3D"/> created from <paramref name="rebarShape"/>.
        /// </returns>
        public static IPolyLine3D ConvertRebarShapeToRebarGeometry(IRebarShape rebarShape, bool offsideSamePoints, double rebarDiameter, Vector3D offsideDirection, ref double offsideValue, double stepAngleDeg, bool addHooks, bool addBend,
            double radiusBendAll, double arcStepAngleBendDeg)
        {
            if (rebarShape == null)
            {
                return null;
            }
            var ShapeGeometry = rebarShape.GetGeometry();
            if (ShapeGeometry == null)
            {
                return null;
            }

            var updatedShapeGeometry = ShapeGeometry;
            if (offsideSamePoints)
            {
                // A shape with a hook at either end forces the offset even where the plain
                // geometry alone might not need it.
                bool forceOffsetWithIntervalOrImperfectionFlipOffset = false;
                if (rebarShape.GetStartHook() != null || rebarShape.GetEndHook() != null)
                {
                    forceOffsetWithIntervalOrImperfectionFlipOffset = true;
                }

                // offsideValue is passed by ref so the offset actually applied is handed back to
                // the caller.
                updatedShapeGeometry = ShapeGeometry.ConvertRebarWithSamePoint_CreateOffsideVersion(forceOffsetWithIntervalOrImperfectionFlipOffset, rebarDiameter, offsideDirection, ref offsideValue);
            }

            // Arcs are turned into straight chords here, using stepAngleDeg, before hooks and
            // bends are added.
            var polyLineGeometry = ConvertRebarPolyLine3DToPolyLine3D(updatedShapeGeometry, stepAngleDeg);
            if (polyLineGeometry == null)
            {
                return null;
            }

            // Both hooks are read from the shape itself, so whether they are used depends only on
            // addHooks.
            return ConvertPolyLine3DToRebarGeometry(polyLineGeometry, addHooks, rebarShape.GetStartHook(), rebarShape.GetEndHook(),
                addBend, radiusBendAll, arcStepAngleBendDeg);
        }

        /// <summary>
        /// Converts <paramref name="polyLine3D"/> into rebar geometry.
        /// </summary>
        /// <param name="polyLine3D">
        /// The source <see cref="IPolyLine3D"/>.
        /// </param>
        /// <param name="addHooks">
        /// If true, hooks will be added. The shape of hooks is defined
        /// by <paramref name="startHook"/> and <paramref name="endHook"/>.
        /// If false, hooks will be ignored.</param>
        /// <param name="startHook">
        /// If <paramref name="addHooks"/> is true,
        /// <paramref name="startHook"/> will be added to the
        /// beginning of the reinforcement.
        /// </param>
        /// <param name="endHook">
        /// If <paramref name="addHooks"/> is true,
        /// <paramref name="endHook"/> will be added to the end 
        /// of the reinforcement.
        /// </param>
        /// <param name="addBend">
        /// If true, <paramref name="polyLine3D"/> will be converted to bent
        /// reinforcement.
        /// </param>
        /// <param name="radiusBendAll">
        /// Radius of bent reinforcement all corners of <paramref name="polyLine3D"/>
        /// </param>
        /// <param name="arcStepAngleBendDeg">
        /// Angle divides the bent part of <paramref name="polyLine3D"/>
        /// to arcs. This value is in DEG.
        /// </param>
        /// <returns>
        /// Returns corresponding <see cref="IPolyLine3D"/> created
        /// summarizing <paramref name="startHook"/>, <paramref name="polyLine3D"/>
        /// and <paramref name="endHook"/>.
        /// </returns>
        public static IPolyLine3D ConvertPolyLine3DToRebarGeometry(IPolyLine3D polyLine3D, bool addHooks, IRebarHookBase startHook,
            IRebarHookBase endHook, bool addBend, double radiusBendAll, double arcStepAngleBendDeg)
        {
            if (polyLine3D == null)
            {
                return null;
            }

            IPolyLine3D resultPolyLineGeometry = polyLine3D;

            // update geometry with start and end hooks
            if (addHooks)
            {
                // Hooks are added before bends so the bend step can round the corners where the
                // hooks join the bar as well.
                resultPolyLineGeometry = resultPolyLineGeometry.CreateGeometryWithHooks(startHook, endHook,
                    addBend, arcStepAngleBendDeg);
            }

            // update geometry with bends
            if (addBend)
            {
                // radius together with step angle precision, i.e. arcStepAngleBendDeg defines
                // the precision
                resultPolyLineGeometry = resultPolyLineGeometry.GetPolyLineWithBend(radiusBendAll, arcStepAngleBendDeg);
            }

            return resultPolyLineGeometry;
        }

        /// <summary>
        /// Converts <see cref="IRebarPolyLine3D"/>  into <see cref="IPolyLine3D"/>.
        /// </summary>
        /// <param name="rebarPolyLine3D">
        /// <see cref="IRebarPolyLine3D"/> that should be converted to <see cref="IPolyLine3D"/>.
        /// </param>
        /// <returns>
        /// Returns the <see cref="IPolyLine3D"/> created from <paramref name="rebarPolyLine3D"/>.
        /// </returns>
        public static IPolyLine3D ConvertRebarPolyLine3DToPolyLine3D(IRebarPolyLine3D rebarPolyLine3D)
        {
            // The coordinate system of the rebar polyline is what gets converted here; the step
            // angle and null checks of the internal overload are not used on this path.
            return ConvertRebarPolyLine3DToPolyLine3D(rebarPolyLine3D.GetCoordSystem());
        }

        /// <summary>
        /// Converts <paramref name="rebarPolyLine3D"/> into <see cref="IPolyLine3D"/>.
        /// This method is used only for internal conversions, it requires defined
        /// <paramref name="stepAngleDeg"/>.
        /// </summary>
        /// <param name="rebarPolyLine3D">
        /// <see cref="IRebarPolyLine3D"/> that should be converted to <see cref="IPolyLine3D"/>.
        /// </param>
        /// <param name="stepAngleDeg">
        /// Angle in DEG that divides the arc segments into points.
        /// </param>
        /// <returns>
        /// Returns the <see cref="IPolyLine3D"/> created from <paramref name="rebarPolyLine3D"/>.
        /// Returns null if <paramref name="rebarPolyLine3D"/> is null.
        /// </returns>
        internal static IPolyLine3D ConvertRebarPolyLine3DToPolyLine3D(IRebarPolyLine3D rebarPolyLine3D, double stepAngleDeg)
        {
            if (rebarPolyLine3D == null)
            {
                return null;
            }

            List<IRebarPoint3D> pointList = null;
            List<double> distanceAlongPath = null;
            ConvertRebarPolyLine3DToPointList(rebarPolyLine3D, stepAngleDeg, out pointList, out distanceAlongPath);
            // A null point list means the source had no segments, and that is passed on as a null
            // polyline.
            if (pointList == null)
            {
                return null;
            }

            IPolyLine3D resultPolyLine = null;
            PolyLine3DRelativePositions resultRelativePos = null;
            // The relative positions are not filled by this overload and are not used here; only
            // the polyline is returned.
            ConvertPointListToPolyLine3D(pointList, out resultPolyLine, out resultRelativePos);

            return resultPolyLine;
        }

        /// <summary>
        /// Converts <paramref name="rebarPolyLine3D"/> into <see cref="IList{ISegment3D}"/>.
        /// </summary>
        /// <param name="rebarPolyLine3D">
        /// <see cref="IRebarPolyLine3D"/> that should be converted to a list of <see cref="ISegment3D"/>.
        /// </param>
        /// <returns>
        /// Returns <see cref="IList{ISegment3D}"/> containing polyline definition from point
        /// to point.
        /// </returns>
        public static IList<ISegment3D> ConvertRebarPolyLine3DToSegment3D(IRebarPolyLine3D rebarPolyLine3D)
        {
            List<ISegment3D> resultPoints = new List<ISegment3D>();
            var source = rebarPolyLine3D;
            var prevPoint = source.GetInitialPoint();
            for (int i = 0; i < source.Count; i++)
            {
                var segment = source[i];
                if (segment is IRebarSegment3DLine)
                {
                    resultPoints.Add(new LineSegment3D(prevPoint, (segment as IRebarSegment3DLine).GetCalc_Point()));
                }
                else if (segment is IRebarSegment3DArc3Pts)
                {
                    var arc = segment as IRebarSegment3DArc3Pts;
                    // Three points are used here: the previous end point, the stored mid point and
                    // the end point, and together they fix the arc.
                    resultPoints.Add(new ArcSegment3D(prevPoint, arc.GetMidPoint(), arc.GetCalc_Point()));
                }
                else
                {
                    throw new NotSupportedException();
                }

                // The end of the current segment is the start of the next one, so line and arc
                // segments join end to end.
                prevPoint = (segment as IRebarSegment3DBase).GetCalc_Point();
            }
            return resultPoints;
        }

        /// <summary>
        /// Converts <paramref name="points"/> of type <see cref="CI.StructModel.Structure.IRebarPoint3D"/>.
        /// </summary>
        /// <param name="points">
        /// List of <see cref="CI.StructModel.Structure.IRebarPoint3D"/> that should be converted
        /// to <see cref="IPolyLine3D"/>.
        /// </param>
        /// <param name="polyLine3D">
        /// Result <see cref="IPolyLine3D"/> obtained by method.
        /// </param>
        /// <param name="relativePositionAlongPolyLine3D">
        /// Result <see cref="Reinforcement3DOperations.PolyLine3DRelativePositions"/> obtained by method.
        /// </param>
        public static void ConvertPointListToPolyLine3D(List<IRebarPoint3D> points, out IPolyLine3D polyLine3D,
            out Reinforcement3DOperations.PolyLine3DRelativePositions relativePositionAlongPolyLine3D)
        {
            polyLine3D = null;
            relativePositionAlongPolyLine3D = null;

            if (points == null)
            {
                return;
            }

            polyLine3D = new PolyLine3D();
            // Each pair of neighbouring points becomes one straight segment, so a list of one
            // point gives an empty polyline and arcs come out as chords.
            for (int i = 0; i < points.Count - 1; i++)
            {
                var line3D = new LineSegment3D(new RebarPoint3D(points[i]), new RebarPoint3D(points[i + 1]));
                polyLine3D.Add(line3D);
            }
        }

        /// <summary>
        /// Converts <paramref name="points"/> of type <see cref="CI.StructModel.Structure.RebarPoint3DProjected"/>.
        /// </summary>
        /// <param name="points">
        /// List of <see cref="CI.StructModel.Structure.RebarPoint3DProjected"/> that should be converted
        /// to <see cref="IPolyLine3D"/>.
        /// </param>
        /// <param name="polyLine3D">
        /// Result <see cref="IPolyLine3D"/> obtained by method.
        /// </param>
        /// <param name="relativePositionAlongPolyLine3D">
        /// Result <see cref="Reinforcement3DOperations.PolyLine3DRelativePositions"/> obtained by method.
        /// </param>
        public static void ConvertPointListToPolyLine3D(List<RebarPoint3DProjected> points, out IPolyLine3D polyLine3D,
            out PolyLine3DRelativePositions relativePositionAlongPolyLine3D)
        {
            polyLine3D = null;
            relativePositionAlongPolyLine3D = null;

            if (points == null)
            {
                return;
            }

            polyLine3D = new PolyLine3D();
            // The relative positions keep a reference to the polyline being built, so they grow in
            // step with it, one entry for each segment.
            relativePositionAlongPolyLine3D = new PolyLine3DRelativePositions(polyLine3D);

            for (int i = 0; i < points.Count() - 1; i++)
            {
                var line3D = new LineSegment3D(new Point3D(points[i]), new Point3D(points[i + 1]));
                polyLine3D.Add(line3D);

                // Each segment keeps the Ratio of both end points, so a position inside the
                // segment can be mapped back onto the projected source.
                Reinforcement3DOperations.LineSegment3DRelativePositions relPos
                    = new LineSegment3DRelativePositions(line3D, points[i].LCSysRotationalAngle, points[i + 1].LCSysRotationalAngle);
                relativePositionAlongPolyLine3D.Add(relPos);
            }
        }

        /// <summary>
        /// Converts <paramref name="geometry"/> of type <see cref="IRebarPolyLine3D"/> into
        /// <see cref="CI.StructModel.Structure.IRebarPoint3D"/>.
        /// </summary>
        /// <param name="geometry">
        /// <see cref="IRebarPolyLine3D"/> that should be converted
        /// to <see cref="IRebarPoint3D"/>.
        /// </param>
        /// <param name="stepAngleDeg">
        /// Angle in DEG that divides the arc segments into points.
        /// </param>
        /// <param name="points">
        /// List of <see cref="CI.StructModel.Structure.IRebarPoint3D"/> obtained by method.
        /// </param>
        /// <param name="distancesAlongPath">
        /// Positions of points <see cref="CI.StructModel.Structure.IRebarPoint3D"/> in length units obtained 
        /// by method.
        /// </param>
        public static void ConvertRebarPolyLine3DToPointList(IRebarPolyLine3D geometry,
                double stepAngleDeg,
                out List<IRebarPoint3D> points,
                out List<double> distancesAlongPath)
        {
            points = null;
            distancesAlongPath = null;

            // A null geometry and a geometry with no segments both leave points and
            // distancesAlongPath as null, and callers check for null rather than for an empty
            // list.
            if (geometry == null
                || geometry.Count <= 0)
            {
                return;
            }

            points = new List<IRebarPoint3D>();
            distancesAlongPath = new List<double>();
            double distance = 0;
            double summaryDistance = 0;

            var prevPoint = geometry.GetInitialPoint();
            points.Add(new RebarPoint3D(prevPoint));
            // The first distance is zero, so every entry in the list is measured from the initial
            // point; a path starting at (3, 4, 0) begins at 0 and a following 10 mm line ends at 10.
            summaryDistance = 0;
            distancesAlongPath.Add(summaryDistance);

            // This value is never read again in the method, and the running total used from here
            // on is summaryDistance.
            distance = summaryDistance;

            // adding points of the original geometry to list
            for (int i = 0; i < geometry.Count; i++)
            {
                var segment = geometry[i];
                if (segment is IRebarSegment3DLine)
                {
                    points.Add(new RebarPoint3D((segment as IRebarSegment3DLine).GetCalc_Point()));
                    // prevPoint is the previous segment end, so this adds the length of the
                    // straight leg alone; prevPoint is moved forward only at the bottom of the
                    // loop, after the distance has been added.
                    summaryDistance += prevPoint.CalculateDistance((segment as IRebarSegment3DLine).GetCalc_Point());
                    distancesAlongPath.Add(summaryDistance);
                }
                else if (segment is IRebarSegment3DArc3Pts)
                {
                    var arc = segment as IRebarSegment3DArc3Pts;
                    List<IRebarPoint3D> tmpPoints = null;
                    List<double> tmpDistances = null;
                    ConvertRebarSegment3DArc3PtsToPointList(prevPoint, arc, stepAngleDeg, out tmpPoints, out tmpDistances);
                    // Index 0 of the arc points is the arc start, which equals prevPoint and is
                    // already in the list, so it is skipped to avoid a duplicate point.
                    for (int j = 1; j < tmpPoints.Count; j++)
                    {
                        points.Add(new RebarPoint3D(tmpPoints[j]));
                        // The arc distances are measured from the arc start, so the running total
                        // is added to each one; an arc whose points lie at 0, 7.85 and 15.7 after
                        // a total of 100 gives 107.85 and 115.7.
                        distancesAlongPath.Add(summaryDistance + tmpDistances[j]);
                    }

                    // The last arc distance is taken as the full arc length, so the total moves
                    // past the whole arc only after all of its points have been added.
                    summaryDistance += tmpDistances[tmpDistances.Count - 1];
                }
                else
                {
                    throw new NotSupportedException();
                }

                // The end of every segment becomes the start of the next one, which is what lets
                // the line and arc branches measure from the right place.
                prevPoint = (segment as IRebarSegment3DBase).GetCalc_Point();
            }
        }

        /// <summary>
        /// Converts <paramref name="rebarSegment3DArc3Pts"/> of type <see cref="IRebarSegment3DArc3Pts"/>
        /// into <see cref="CI.StructModel.Structure.IRebarPoint3D"/>.
        /// </summary>
        /// <param name="startPoint">
        /// <see cref="CI.StructModel.Structure.IRebarPoint3D"/> that defines start of 
        /// <paramref name="rebarSegment3DArc3Pts"/> of type <see cref="IRebarSegment3DArc3Pts"/>
        /// that should be converted.
        /// </param>
        /// <param name="rebarSegment3DArc3Pts">
        /// <see cref="IRebarSegment3DArc3Pts"/> that should be converted
        /// to <see cref="IRebarPoint3D"/>.
        /// </param>
        /// <param name="stepAngleDeg">
        /// Angle in DEG that divides the arc into points.
        /// </param>
        /// <param name="points">
        /// List of <see cref="CI.StructModel.Structure.IRebarPoint3D"/> obtained by method.
        /// </param>
        /// <param name="distancesAlongPath">
        /// Positions of points <see cref="CI.StructModel.Structure.IRebarPoint3D"/> in length units obtained 
        /// by method.
        /// </param>
        public static void ConvertRebarSegment3DArc3PtsToPointList(IRebarPoint3D startPoint,
            IRebarSegment3DArc3Pts rebarSegment3DArc3Pts,
            double stepAngleDeg,
            out List<IRebarPoint3D> points,
            out List<double> distancesAlongPath)
        {
            points = new List<IRebarPoint3D>();
            distancesAlongPath = new List<double>();

            ArcSegment3D arc3D = new ArcSegment3D(startPoint,
                rebarSegment3DArc3Pts.GetMidPoint(),
                rebarSegment3DArc3Pts.GetCalc_Point());

            List<IRebarPoint3D> tmpPoints = null;
            // distancesAlongPath comes straight from the arc conversion and is measured from the
            // arc start, and only the points are wrapped again as rebar points.
            arc3D.ConvertArcIntoPoints(stepAngleDeg, out tmpPoints, out distancesAlongPath);
            for (int i = 0; i < tmpPoints.Count; i++)
            {
                points.Add(new RebarPoint3D(tmpPoints[i]));
            }
        }

        /// <summary>
        /// Converts <paramref name="line"/> of type <see cref="ILineSegment3D"/>
        /// into <see cref="CI.StructModel.Structure.IRebarPoint3D"/>.
        /// </summary>
        /// <param name="line">
        /// <see cref="ILineSegment3D"/> that should be converted
        /// to <see cref="CI.StructModel.Structure.IRebarPoint3D"/>.
        /// </param>
        /// <param name="points">
        /// List of <see cref="CI.StructModel.Structure.IRebarPoint3D"/> obtained by method.
        /// </param>
        /// <param name="distancesAlongPath">
        /// Positions of points <see cref="CI.StructModel.Structure.IRebarPoint3D"/> in length units obtained 
        /// by method.
        /// </param>
        public static void ConvertLineSegment3DToPointList(ILineSegment3D line,
            out List<IRebarPoint3D> points,
            out List<double> distancesAlongPath)
        {
            points = new List<IRebarPoint3D>();
            distancesAlongPath = new List<double>();

            points.Add(new RebarPoint3D(line.GetInitialPoint()));
            distancesAlongPath.Add(0);
            points.Add(new RebarPoint3D(line.GetEndPoint()));
            // The second distance is the straight length of the line, so the pair of values always
            // starts at 0.
            distancesAlongPath.Add(line.GetInitialPoint().CalculateDistance(line.GetEndPoint()));
        }
    }
}
