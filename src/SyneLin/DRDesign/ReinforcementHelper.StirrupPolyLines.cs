/*
 * Builds 3D stirrup polylines for a reinforcement that lies on a 2D member axis, and returns
 * matching 2D polylines through an out parameter. BuildStirrupPolyLines lifts the axis and the
 * reinforcement's start and end points into 3D with one member matrix. It then sets up two nested
 * local systems: one on the axis, and one at the reinforcement start, oriented by the
 * reinforcement's normal. Bounds taken from the reinforcement ends in the inner system feed a
 * layer generator, which returns dictionaries of 2D outlines keyed to a level value. Each layer's
 * outlines are chained into one continuous 3D path and one merged 2D polyline. The 3D path is
 * mapped back out through the inner system and then the outer one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;
namespace SyneLin.DRDesign
{
    public static partial class ReinforcementHelper
    {
        /// <summary>
        /// Returns one IPolyLine3D for each generated layer whose chained path has at least one
        /// segment, or null when there is no reinforcement outline or no layers. distance,
        /// positions, cutType, the two end types and option are not read here; they go unchanged to
        /// the layer generator. stirrupPolyLines2D receives the merged 2D polyline of each layer
        /// that gained segments. It is filtered separately from the 3D list, so the two counts need
        /// not match.
        /// </summary>
        private static System.Collections.Generic.IList<CI.Geometry3D.IPolyLine3D> BuildStirrupPolyLines(CI.Geometry2D.IPolyLine2D memberAxis,
												     Reinforcement2D reinforcement,
												     double distance,
												     System.Collections.Generic.IList<double> positions,
												     StirrupCutType cutType,
												     StirrupEndType startEndType,
												     StirrupEndType endEndType,
												     bool option,
												     out System.Collections.Generic.IList<CI.Geometry2D.IPolyLine2D> stirrupPolyLines2D)
        {
            // The out list is cleared before any check, so both early returns below also leave the
            // caller with a null 2D list.
            stirrupPolyLines2D = null;
            // Stops when the outline taken from reinforcement is missing or has no segments. The
            // end-point lookups below take the last segment of this same outline, so they rely on
            // this guard.
            if ((object)Singletons.StaticHolder02.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement) == null || Singletons.Holder0193.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.SingletonHolder06310.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.StaticHolder02.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement))) == 0)
            {
                // Nothing is built and the out list stays null.
                return null;
            }
            // The member matrix comes from a helper call with no arguments. It is copied into
            // axisMatrix, startMatrix and endMatrix, all the same value, so every 2D point here is
            // lifted into 3D by one transform at z 0.
            CI.Geometry3D.Matrix44 memberMatrix = Member2DHelper.ca7ca4b508df3531c35727f36d7214a36();
            CI.Geometry3D.Matrix44 axisMatrix = memberMatrix;
            // The axis start is fetched once for X and again for Y, then lifted at z 0 into the
            // axis origin used by axisLcs.
            CI.Geometry2D.IdaComPoint2D axisStart = Singletons.SelfHolder105.c4b4a9b57e2cf43911d0d352e2916ab93(memberAxis);
            double axisStartX = axisStart.X;
            CI.Geometry2D.IdaComPoint2D axisStartForY = Singletons.SelfHolder105.c4b4a9b57e2cf43911d0d352e2916ab93(memberAxis);
            CI.Geometry3D.IPoint3D axisOrigin = Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(axisMatrix, Singletons.SlotHolder103.c949c1f9717b25ab294829b24496140f0(axisStartX, axisStartForY.Y, 0d));
            CI.Geometry3D.Matrix44 startMatrix = memberMatrix;
            // The reinforcement start is lifted the same way. It later becomes the origin of the
            // inner local system.
            CI.Geometry2D.IdaComPoint2D reinfStart = Singletons.SelfHolder105.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.StaticHolder02.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement));
            double reinfStartX = reinfStart.X;
            CI.Geometry2D.IdaComPoint2D reinfStartForY = Singletons.SelfHolder105.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.StaticHolder02.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement));
            CI.Geometry3D.IPoint3D reinfStartPoint = Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(startMatrix, Singletons.SlotHolder103.c949c1f9717b25ab294829b24496140f0(reinfStartX, reinfStartForY.Y, 0d));
            CI.Geometry3D.Matrix44 endMatrix = memberMatrix;
            // The reinforcement end is the end point of the last segment of its outline. For an
            // outline of two segments, (0,0)-(1,0) and (1,0)-(2,0), the end is (2,0).
            CI.Geometry2D.IdaComPoint2D reinfEnd = Singletons.SharedToken129.c4b4a9b57e2cf43911d0d352e2916ab93(System.Linq.Enumerable.LastOrDefault<CI.Geometry2D.ISegment2D>(Singletons.SingletonHolder06310.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.StaticHolder02.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement))));
            CI.Geometry3D.IPoint3D reinfEndPoint = Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(endMatrix, Singletons.SlotHolder103.c949c1f9717b25ab294829b24496140f0(reinfEnd.X, Singletons.SharedToken129.c4b4a9b57e2cf43911d0d352e2916ab93(System.Linq.Enumerable.LastOrDefault<CI.Geometry2D.ISegment2D>(Singletons.SingletonHolder06310.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.StaticHolder02.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement)))).Y, 0d));
            CI.Geometry2D.IdaComPoint2D reinfEndForDx = Singletons.SharedToken129.c4b4a9b57e2cf43911d0d352e2916ab93(System.Linq.Enumerable.LastOrDefault<CI.Geometry2D.ISegment2D>(Singletons.SingletonHolder06310.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.StaticHolder02.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement))));
            double reinfEndX = reinfEndForDx.X;
            CI.Geometry2D.IdaComPoint2D reinfStartForDx = Singletons.SelfHolder105.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.StaticHolder02.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement));
            // The direction is end minus start of the reinforcement outline. For a start at (0,0)
            // and an end at (3,4), the raw difference is (3,4). It is written into reinfDirection
            // and then updated in place by a second call, before the vector the code calls the
            // normal is derived from it.
            double deltaX = reinfEndX - reinfStartForDx.X;
            CI.Geometry2D.IdaComPoint2D reinfEndForDy = Singletons.SharedToken129.c4b4a9b57e2cf43911d0d352e2916ab93(System.Linq.Enumerable.LastOrDefault<CI.Geometry2D.ISegment2D>(Singletons.SingletonHolder06310.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.StaticHolder02.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement))));
            double reinfEndY = reinfEndForDy.Y;
            CI.Geometry2D.IdaComPoint2D reinfStartForDy = Singletons.SelfHolder105.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.StaticHolder02.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement));
            System.Windows.Vector reinfDirection = default(System.Windows.Vector);
            Singletons.SingletonHolder033.c949c1f9717b25ab294829b24496140f0(ref reinfDirection, deltaX, reinfEndY - reinfStartForDy.Y);
            Singletons.SingletonHolder0212.c949c1f9717b25ab294829b24496140f0(ref reinfDirection);
            System.Windows.Vector reinfNormal = Singletons.Sentinel023.c949c1f9717b25ab294829b24496140f0(Singletons.InstanceHolder027.c949c1f9717b25ab294829b24496140f0(reinfDirection));
            // The normal is carried into 3D by the member matrix with a zero third component, so
            // it stays in the member's plane.
            CI.Geometry3D.Vector3D normal3D = Singletons.InstanceHolder0322.c4b4a9b57e2cf43911d0d352e2916ab93(memberMatrix, new CI.Geometry3D.Vector3D(Singletons.SingletonHolder0036.c949c1f9717b25ab294829b24496140f0(ref reinfNormal), Singletons.InstanceHolder109.c949c1f9717b25ab294829b24496140f0(ref reinfNormal), 0d));
            // The axis direction is found the same way, from the axis start to the end of its last
            // segment. Callers must pass an axis with at least one segment, because that last
            // segment supplies the end point.
            CI.Geometry2D.IdaComPoint2D axisEnd = Singletons.SharedToken129.c4b4a9b57e2cf43911d0d352e2916ab93(System.Linq.Enumerable.LastOrDefault<CI.Geometry2D.ISegment2D>(Singletons.SingletonHolder06310.c4b4a9b57e2cf43911d0d352e2916ab93(memberAxis)));
            double axisEndX = axisEnd.X;
            CI.Geometry2D.IdaComPoint2D axisStartForDx = Singletons.SelfHolder105.c4b4a9b57e2cf43911d0d352e2916ab93(memberAxis);
            double axisDeltaX = axisEndX - axisStartForDx.X;
            CI.Geometry2D.IdaComPoint2D axisEndForDy = Singletons.SharedToken129.c4b4a9b57e2cf43911d0d352e2916ab93(System.Linq.Enumerable.LastOrDefault<CI.Geometry2D.ISegment2D>(Singletons.SingletonHolder06310.c4b4a9b57e2cf43911d0d352e2916ab93(memberAxis)));
            double axisEndY = axisEndForDy.Y;
            CI.Geometry2D.IdaComPoint2D axisStartForDy = Singletons.SelfHolder105.c4b4a9b57e2cf43911d0d352e2916ab93(memberAxis);
            System.Windows.Vector axisDirection = default(System.Windows.Vector);
            Singletons.SingletonHolder033.c949c1f9717b25ab294829b24496140f0(ref axisDirection, axisDeltaX, axisEndY - axisStartForDy.Y);
            Singletons.SingletonHolder0212.c949c1f9717b25ab294829b24496140f0(ref axisDirection);
            // The axis direction is lifted into 3D by the same member matrix, with a zero third
            // component.
            CI.Geometry3D.Vector3D axisDirection3D = Singletons.InstanceHolder0322.c4b4a9b57e2cf43911d0d352e2916ab93(memberMatrix, new CI.Geometry3D.Vector3D(Singletons.SingletonHolder0036.c949c1f9717b25ab294829b24496140f0(ref axisDirection), Singletons.InstanceHolder109.c949c1f9717b25ab294829b24496140f0(ref axisDirection), 0d));
            // One up vector, (0,1,0), is shared by both local systems, so they agree on their
            // upward direction.
            CI.Geometry3D.Vector3D upVector = default(CI.Geometry3D.Vector3D);
            Singletons.SingletonHolder0432.c949c1f9717b25ab294829b24496140f0(ref upVector, 0d, 1d, 0d);
            // The outer local system sits at the axis origin and follows the axis direction.
            CI.Geometry3D.Matrix44 axisLcs = Singletons.Sentinel136.c949c1f9717b25ab294829b24496140f0(axisOrigin, axisDirection3D, upVector);
            // The reinforcement ends and its normal are expressed in axisLcs. The normal goes
            // through a separate vector call rather than the point call.
            CI.Geometry3D.IPoint3D localStart = Singletons.SingletonHolder1353.c4b4a9b57e2cf43911d0d352e2916ab93(axisLcs, reinfStartPoint);
            CI.Geometry3D.IPoint3D localEnd = Singletons.SingletonHolder1353.c4b4a9b57e2cf43911d0d352e2916ab93(axisLcs, reinfEndPoint);
            CI.Geometry3D.Vector3D localNormal = Singletons.Sentinel006.c4b4a9b57e2cf43911d0d352e2916ab93(axisLcs, normal3D);
            // The inner system is defined by coordinates that are already in axisLcs. Its origin
            // is the reinforcement start, and its first direction is the normal. Because of this
            // nesting, output points must pass through reinfLcs first and axisLcs second.
            CI.Geometry3D.Matrix44 reinfLcs = Singletons.Sentinel136.c949c1f9717b25ab294829b24496140f0(localStart, localNormal, upVector);
            // startInReinf and endInReinf are the reinforcement's own ends, seen from the inner
            // system.
            CI.Geometry3D.IPoint3D startInReinf = Singletons.SingletonHolder1353.c4b4a9b57e2cf43911d0d352e2916ab93(reinfLcs, localStart);
            CI.Geometry3D.IPoint3D endInReinf = Singletons.SingletonHolder1353.c4b4a9b57e2cf43911d0d352e2916ab93(reinfLcs, localEnd);
            // Two different functions of the same coordinate of both ends give firstLimit and
            // secondLimit. The coordinate is read through one accessor for each point. Both values
            // go straight to the layer generator.
            double firstLimit = Singletons.SingletonHolder815.c949c1f9717b25ab294829b24496140f0(Singletons.SingletonHolder0137.c4b4a9b57e2cf43911d0d352e2916ab93(startInReinf), Singletons.SingletonHolder0137.c4b4a9b57e2cf43911d0d352e2916ab93(endInReinf));
            double secondLimit = Singletons.InstanceHolder134.c949c1f9717b25ab294829b24496140f0(Singletons.SingletonHolder0137.c4b4a9b57e2cf43911d0d352e2916ab93(startInReinf), Singletons.SingletonHolder0137.c4b4a9b57e2cf43911d0d352e2916ab93(endInReinf));
            // Each element of layers is one dictionary that maps a 2D outline to a double. The
            // code below uses that double as the outline's third coordinate, its level.
            System.Collections.Generic.IList<System.Collections.Generic.IDictionary<CI.Geometry2D.IPolyLine2D, double>> layers = cb1b01e99d9385caa3c96dd5e4ed6229b(Singletons.ReinforcementWidthReader.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement), Singletons.SharedToken16.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement), firstLimit, secondLimit, distance, positions, cutType, startEndType, endEndType, option);
            // A null or empty layer list ends the call with null, and the out list also stays
            // null.
            if (layers == null || Singletons.MarshHolder.c4b4a9b57e2cf43911d0d352e2916ab93(layers) == 0)
            {
                return null;
            }
            // The result list is created only once layers exist.
            System.Collections.Generic.List<CI.Geometry3D.IPolyLine3D> result = Singletons.SelfRefHolder103.c949c1f9717b25ab294829b24496140f0();
            // The three unit vectors that build this matrix are a permutation of the axes. It
            // therefore places a 2D outline point and its level into 3D by reordering the
            // coordinates, without scaling. Every polygon point, join, line and arc uses this one
            // matrix.
            CI.Geometry3D.Matrix44 sectionMatrix = Singletons.SharedHolder58.c949c1f9717b25ab294829b24496140f0(new CI.Geometry3D.Vector3D(0d, 1d, 0d), new CI.Geometry3D.Vector3D(0d, 0d, 1d), new CI.Geometry3D.Vector3D(1d, 0d, 0d));
            // Region characteristics are set up once, with the value 10, and reused for the
            // polygon built from every outline.
            CI.Geometry2D.Region2DCharacteristics characteristics = Singletons.SelfInstanceHolder047.c949c1f9717b25ab294829b24496140f0();
            Singletons.InstanceHolder0672.c4b4a9b57e2cf43911d0d352e2916ab93(characteristics, 10d);
            CI.Geometry2D.Region2DCharacteristics regionCharacteristics = characteristics;
            // From here on the caller gets a non-null 2D list, even if no layer adds to it.
            stirrupPolyLines2D = Singletons.ValueHolder55.c949c1f9717b25ab294829b24496140f0();
            System.Collections.Generic.IEnumerator<System.Collections.Generic.IDictionary<CI.Geometry2D.IPolyLine2D, double>> layerEnumerator = Singletons.Wren.c4b4a9b57e2cf43911d0d352e2916ab93(layers);
            try
            {
                // Each layer yields at most one 3D polyline and at most one 2D polyline.
                while (Singletons.EnumeratorMoveNext.c4b4a9b57e2cf43911d0d352e2916ab93(layerEnumerator))
                {
                    System.Collections.Generic.IDictionary<CI.Geometry2D.IPolyLine2D, double> layer = Singletons.SelfHolder092.c4b4a9b57e2cf43911d0d352e2916ab93(layerEnumerator);
                    // Per-layer state starts empty. lastZ holds NaN until the first outline of the
                    // layer has been walked.
                    System.Collections.Generic.List<CI.Geometry3D.IPoint3D> points = Singletons.Jasper.c949c1f9717b25ab294829b24496140f0();
                    System.Collections.Generic.List<CI.Geometry3D.ISegment3D> segments = Singletons.AmberProbe.c949c1f9717b25ab294829b24496140f0();
                    CI.Geometry2D.IPolyLine2D polyLine2D = null;
                    System.Windows.Point lastPoint;
                    lastPoint = default(System.Windows.Point);
                    double lastZ = double.NaN;
                    // Outlines are chained in the dictionary's enumeration order, so that order
                    // decides where each join runs.
                    System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<CI.Geometry2D.IPolyLine2D, double>> entryEnumerator = Singletons.SelfHolder095.c4b4a9b57e2cf43911d0d352e2916ab93(layer);
                    try
                    {
                        while (Singletons.EnumeratorMoveNext.c4b4a9b57e2cf43911d0d352e2916ab93(entryEnumerator))
                        {
                            System.Collections.Generic.KeyValuePair<CI.Geometry2D.IPolyLine2D, double> entry = Singletons.Oasis.c4b4a9b57e2cf43911d0d352e2916ab93(entryEnumerator);
                            CI.Geometry2D.Region2DCharacteristics entryCharacteristics = regionCharacteristics;
                            // The entry's outline becomes a region and then a polygon. Each
                            // polygon point is lifted at the entry's level into points.
                            CI.Geometry2D.Region2D region = Singletons.Holder0103.c949c1f9717b25ab294829b24496140f0();
                            Singletons.SingletonHolder0445.c4b4a9b57e2cf43911d0d352e2916ab93(region, Singletons.SlotHolder93.c949c1f9717b25ab294829b24496140f0(ref entry));
                            CI.Geometry2D.IPolygon2D polygon = Singletons.SingletonHolder0022.c4b4a9b57e2cf43911d0d352e2916ab93(entryCharacteristics, region);
                            System.Collections.Generic.IEnumerator<System.Windows.Point> pointEnumerator;
                            System.Windows.Point polygonPoint;
                            // A null polygon, or one with no points, adds nothing to points. The
                            // outline itself is still chained below.
                            if ((object)polygon != null)
                            {
                                if (Singletons.Holder0623.c4b4a9b57e2cf43911d0d352e2916ab93(polygon) > 0)
                                {
                                    pointEnumerator = Singletons.SingletonHolder0806.c4b4a9b57e2cf43911d0d352e2916ab93(polygon);
                                    try
                                    {
                                        while (Singletons.EnumeratorMoveNext.c4b4a9b57e2cf43911d0d352e2916ab93(pointEnumerator))
                                        {
                                            polygonPoint = Singletons.InstanceHolder073.c4b4a9b57e2cf43911d0d352e2916ab93(pointEnumerator);
                                            Singletons.SelfRefHolder100.c4b4a9b57e2cf43911d0d352e2916ab93(points, Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(sectionMatrix, Singletons.SlotHolder103.c949c1f9717b25ab294829b24496140f0(Singletons.JuniperBasin.c949c1f9717b25ab294829b24496140f0(ref polygonPoint), Singletons.PointYAccessor.c949c1f9717b25ab294829b24496140f0(ref polygonPoint), Singletons.SingletonHolder0878.c949c1f9717b25ab294829b24496140f0(ref entry))));
                                        }
                                    }
                                    finally
                                    {
                                        // Disposing in finally releases the point enumerator even
                                        // if a transform throws.
                                        if (pointEnumerator != null)
                                        {
                                            Singletons.EnumeratorDisposer.c4b4a9b57e2cf43911d0d352e2916ab93(pointEnumerator);
                                        }
                                    }
                                }
                            }
                            // A join is added only once the path already has segments. It runs
                            // from where the previous outline ended, at that outline's level, to
                            // this outline's start, at this entry's level. For example, a previous
                            // end (0.1,0.3) at level 0.2 and a new start (0.1,0.05) at level 0.35
                            // give a join from (0.1,0.3,0.2) to (0.1,0.05,0.35) before the section
                            // matrix is applied.
                            if (Singletons.Sentinel1292.c4b4a9b57e2cf43911d0d352e2916ab93(segments) > 0)
                            {
                                System.Collections.Generic.List<CI.Geometry3D.ISegment3D> joinSegments = segments;
                                // When lastZ is still NaN, the join starts at the current entry's
                                // level instead.
                                CI.Geometry3D.IPoint3D joinStart = Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(sectionMatrix, Singletons.SlotHolder103.c949c1f9717b25ab294829b24496140f0(Singletons.JuniperBasin.c949c1f9717b25ab294829b24496140f0(ref lastPoint), Singletons.PointYAccessor.c949c1f9717b25ab294829b24496140f0(ref lastPoint), !Singletons.InstanceHolder0334.c949c1f9717b25ab294829b24496140f0(lastZ) ? lastZ : Singletons.SingletonHolder0878.c949c1f9717b25ab294829b24496140f0(ref entry)));
                                CI.Geometry3D.Matrix44 joinMatrix = sectionMatrix;
                                CI.Geometry2D.IdaComPoint2D entryStart = Singletons.SelfHolder105.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.SlotHolder93.c949c1f9717b25ab294829b24496140f0(ref entry));
                                double entryStartX = entryStart.X;
                                CI.Geometry2D.IdaComPoint2D entryStartForY = Singletons.SelfHolder105.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.SlotHolder93.c949c1f9717b25ab294829b24496140f0(ref entry));
                                Singletons.MirageHolder.c4b4a9b57e2cf43911d0d352e2916ab93(joinSegments, Singletons.SingletonHolder1403.c949c1f9717b25ab294829b24496140f0(joinStart, Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(joinMatrix, Singletons.SlotHolder103.c949c1f9717b25ab294829b24496140f0(entryStartX, entryStartForY.Y, Singletons.SingletonHolder0878.c949c1f9717b25ab294829b24496140f0(ref entry)))));
                            }
                            // The first outline of the layer starts the 2D polyline at its start
                            // point. Each later outline adds a straight segment from the current
                            // end to its start. As a result, the 2D polyline carries no levels,
                            // and its joins are always straight.
                            if ((object)polyLine2D == null)
                            {
                                CI.Geometry2D.PolyLine2D newPolyLine = Singletons.InstanceHolder0822.c949c1f9717b25ab294829b24496140f0();
                                Singletons.PolyLine2DPointAdder.c4b4a9b57e2cf43911d0d352e2916ab93(newPolyLine, Singletons.SelfHolder105.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.SlotHolder93.c949c1f9717b25ab294829b24496140f0(ref entry)));
                                polyLine2D = newPolyLine;
                            }
                            else
                            {
                                Singletons.InstanceHolder0883.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.SingletonHolder06310.c4b4a9b57e2cf43911d0d352e2916ab93(polyLine2D), Singletons.SingletonHolder312.c949c1f9717b25ab294829b24496140f0(Singletons.Holder0052.c949c1f9717b25ab294829b24496140f0(Singletons.SelfHolder105.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.SlotHolder93.c949c1f9717b25ab294829b24496140f0(ref entry)))));
                            }
                            // Every 3D segment below starts at lastPoint, so it must hold this
                            // outline's start before the segment walk begins.
                            lastPoint = Singletons.Holder0052.c949c1f9717b25ab294829b24496140f0(Singletons.SelfHolder105.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.SlotHolder93.c949c1f9717b25ab294829b24496140f0(ref entry)));
                            System.Collections.Generic.IEnumerator<CI.Geometry2D.ISegment2D> segmentEnumerator = Singletons.SlotFortySeven.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.SingletonHolder06310.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.SlotHolder93.c949c1f9717b25ab294829b24496140f0(ref entry)));
                            try
                            {
                                while (Singletons.EnumeratorMoveNext.c4b4a9b57e2cf43911d0d352e2916ab93(segmentEnumerator))
                                {
                                    CI.Geometry2D.ISegment2D segment = Singletons.Holder0673.c4b4a9b57e2cf43911d0d352e2916ab93(segmentEnumerator);
                                    // Arc segments keep three points, so the 3D and 2D copies stay
                                    // curved. Any other segment type is treated as a straight line
                                    // between its ends.
                                    if (segment is CI.Geometry2D.CircularArcSegment2D)
                                    {
                                        // The point read from the arc is used as the middle point
                                        // of the 3D arc and again as the second point of the 2D
                                        // arc segment.
                                        System.Windows.Point arcPoint = Singletons.SlotEightySix.c4b4a9b57e2cf43911d0d352e2916ab93(segment as CI.Geometry2D.CircularArcSegment2D);
                                        System.Collections.Generic.List<CI.Geometry3D.ISegment3D> arcSegments = segments;
                                        CI.Geometry3D.IPoint3D arcStart = Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(sectionMatrix, Singletons.SlotHolder103.c949c1f9717b25ab294829b24496140f0(Singletons.JuniperBasin.c949c1f9717b25ab294829b24496140f0(ref lastPoint), Singletons.PointYAccessor.c949c1f9717b25ab294829b24496140f0(ref lastPoint), Singletons.SingletonHolder0878.c949c1f9717b25ab294829b24496140f0(ref entry)));
                                        CI.Geometry3D.IPoint3D arcMid = Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(sectionMatrix, Singletons.SlotHolder103.c949c1f9717b25ab294829b24496140f0(Singletons.JuniperBasin.c949c1f9717b25ab294829b24496140f0(ref arcPoint), Singletons.PointYAccessor.c949c1f9717b25ab294829b24496140f0(ref arcPoint), Singletons.SingletonHolder0878.c949c1f9717b25ab294829b24496140f0(ref entry)));
                                        CI.Geometry3D.Matrix44 arcMatrix = sectionMatrix;
                                        double arcEndX = Singletons.SharedToken129.c4b4a9b57e2cf43911d0d352e2916ab93(segment).X;
                                        CI.Geometry2D.IdaComPoint2D arcEnd = Singletons.SharedToken129.c4b4a9b57e2cf43911d0d352e2916ab93(segment);
                                        // The 3D arc runs from lastPoint through arcPoint to the
                                        // arc's end, all at the entry's level.
                                        Singletons.MirageHolder.c4b4a9b57e2cf43911d0d352e2916ab93(arcSegments, Singletons.InstanceHolder0502.c949c1f9717b25ab294829b24496140f0(arcStart, arcMid, Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(arcMatrix, Singletons.SlotHolder103.c949c1f9717b25ab294829b24496140f0(arcEndX, arcEnd.Y, Singletons.SingletonHolder0878.c949c1f9717b25ab294829b24496140f0(ref entry)))));
                                        Singletons.InstanceHolder0883.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.SingletonHolder06310.c4b4a9b57e2cf43911d0d352e2916ab93(polyLine2D), Singletons.InstanceHolder0932.c949c1f9717b25ab294829b24496140f0(Singletons.Holder0052.c949c1f9717b25ab294829b24496140f0(Singletons.SharedToken129.c4b4a9b57e2cf43911d0d352e2916ab93(segment)), arcPoint));
                                    }
                                    else
                                    {
                                        // A straight piece runs from lastPoint to the segment's
                                        // end. Only the end point of the 2D segment is read; its
                                        // start is taken to be lastPoint.
                                        System.Collections.Generic.List<CI.Geometry3D.ISegment3D> lineSegments = segments;
                                        CI.Geometry3D.IPoint3D lineStart = Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(sectionMatrix, Singletons.SlotHolder103.c949c1f9717b25ab294829b24496140f0(Singletons.JuniperBasin.c949c1f9717b25ab294829b24496140f0(ref lastPoint), Singletons.PointYAccessor.c949c1f9717b25ab294829b24496140f0(ref lastPoint), Singletons.SingletonHolder0878.c949c1f9717b25ab294829b24496140f0(ref entry)));
                                        CI.Geometry3D.Matrix44 lineMatrix = sectionMatrix;
                                        CI.Geometry2D.IdaComPoint2D lineEnd = Singletons.SharedToken129.c4b4a9b57e2cf43911d0d352e2916ab93(segment);
                                        double lineEndX = lineEnd.X;
                                        CI.Geometry2D.IdaComPoint2D lineEndForY = Singletons.SharedToken129.c4b4a9b57e2cf43911d0d352e2916ab93(segment);
                                        Singletons.MirageHolder.c4b4a9b57e2cf43911d0d352e2916ab93(lineSegments, Singletons.SingletonHolder1403.c949c1f9717b25ab294829b24496140f0(lineStart, Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(lineMatrix, Singletons.SlotHolder103.c949c1f9717b25ab294829b24496140f0(lineEndX, lineEndForY.Y, Singletons.SingletonHolder0878.c949c1f9717b25ab294829b24496140f0(ref entry)))));
                                        // The same end point extends the merged 2D polyline with a
                                        // straight segment.
                                        Singletons.InstanceHolder0883.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.SingletonHolder06310.c4b4a9b57e2cf43911d0d352e2916ab93(polyLine2D), Singletons.SingletonHolder312.c949c1f9717b25ab294829b24496140f0(Singletons.Holder0052.c949c1f9717b25ab294829b24496140f0(Singletons.SharedToken129.c4b4a9b57e2cf43911d0d352e2916ab93(segment))));
                                    }
                                    // Moving lastPoint to the segment end keeps the path
                                    // continuous. After segments ending at (1,0) and then (1,1),
                                    // the second piece starts exactly at (1,0).
                                    lastPoint = Singletons.Holder0052.c949c1f9717b25ab294829b24496140f0(Singletons.SharedToken129.c4b4a9b57e2cf43911d0d352e2916ab93(segment));
                                }
                            }
                            finally
                            {
                                if (segmentEnumerator != null)
                                {
                                    // The segment enumerator is released even when building a
                                    // segment fails.
                                    Singletons.EnumeratorDisposer.c4b4a9b57e2cf43911d0d352e2916ab93(segmentEnumerator);
                                }
                            }
                            // The level is recorded after the outline is walked, so the next join
                            // starts at the level this outline was drawn at.
                            lastZ = Singletons.SingletonHolder0878.c949c1f9717b25ab294829b24496140f0(ref entry);
                        }
                    }
                    finally
                    {
                        if (entryEnumerator != null)
                        {
                            Singletons.EnumeratorDisposer.c4b4a9b57e2cf43911d0d352e2916ab93(entryEnumerator);
                        }
                    }
                    // A 2D polyline is kept only if it gained a segment. A layer with a single
                    // outline that has no segments leaves only a start point, and that polyline is
                    // dropped.
                    if ((object)polyLine2D != null)
                    {
                        if (Singletons.Holder0193.c4b4a9b57e2cf43911d0d352e2916ab93(Singletons.SingletonHolder06310.c4b4a9b57e2cf43911d0d352e2916ab93(polyLine2D)) > 0)
                        {
                            Singletons.OrchidToken.c4b4a9b57e2cf43911d0d352e2916ab93(stirrupPolyLines2D, polyLine2D);
                        }
                    }
                    // A layer whose path gained no 3D segments adds nothing to result, so result
                    // can hold fewer polylines than there are layers.
                    if (Singletons.Sentinel1292.c4b4a9b57e2cf43911d0d352e2916ab93(segments) > 0)
                    {
                        CI.Geometry3D.PolyLine3D polyLine3D = Singletons.Holder0652.c949c1f9717b25ab294829b24496140f0();
                        System.Collections.Generic.List<CI.Geometry3D.ISegment3D>.Enumerator segment3DEnumerator = Singletons.ValueHolder99.c4b4a9b57e2cf43911d0d352e2916ab93(segments);
                        try
                        {
                            while (Singletons.InstanceHolder0054.c949c1f9717b25ab294829b24496140f0(ref segment3DEnumerator))
                            {
                                CI.Geometry3D.ISegment3D segment3D = Singletons.SingletonHolder864.c949c1f9717b25ab294829b24496140f0(ref segment3DEnumerator);
                                // Each end point goes through reinfLcs and then axisLcs, undoing
                                // the nesting set up above. Swapping the order would misplace
                                // every stirrup.
                                CI.Geometry3D.IPoint3D localStart3D = Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(reinfLcs, Singletons.SingletonHolder825.c4b4a9b57e2cf43911d0d352e2916ab93(segment3D));
                                CI.Geometry3D.IPoint3D localEnd3D = Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(reinfLcs, Singletons.SingletonHolder692.c4b4a9b57e2cf43911d0d352e2916ab93(segment3D));
                                CI.Geometry3D.IPoint3D globalStart = Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(axisLcs, localStart3D);
                                CI.Geometry3D.IPoint3D globalEnd = Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(axisLcs, localEnd3D);
                                // An arc's middle point is mapped through the same two steps, so
                                // the arc stays a three-point arc in global coordinates.
                                if (segment3D is CI.Geometry3D.IArcSegment3D)
                                {
                                    CI.Geometry3D.IPoint3D localMid = Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(reinfLcs, Singletons.InstanceHolder1273.c4b4a9b57e2cf43911d0d352e2916ab93(segment3D as CI.Geometry3D.IArcSegment3D));
                                    CI.Geometry3D.IPoint3D globalMid = Singletons.Holder121.c4b4a9b57e2cf43911d0d352e2916ab93(axisLcs, localMid);
                                    Singletons.SelfRefHolder108.c4b4a9b57e2cf43911d0d352e2916ab93(polyLine3D, Singletons.InstanceHolder0502.c949c1f9717b25ab294829b24496140f0(globalStart, globalMid, globalEnd));
                                }
                                else
                                {
                                    Singletons.SelfRefHolder108.c4b4a9b57e2cf43911d0d352e2916ab93(polyLine3D, Singletons.SingletonHolder1403.c949c1f9717b25ab294829b24496140f0(globalStart, globalEnd));
                                }
                            }
                        }
                        finally
                        {
                            // The list enumerator is disposed in finally, just like the interface
                            // enumerators above.
                            segment3DEnumerator.Dispose();
                        }
                        // Each layer's 3D polyline is appended in layer order.
                        Singletons.SlotOneHundredTwentyFour.c4b4a9b57e2cf43911d0d352e2916ab93(result, polyLine3D);
                    }
                }
            }
            finally
            {
                if (layerEnumerator != null)
                {
                    // The layer enumerator is released even if an inner step throws.
                    Singletons.EnumeratorDisposer.c4b4a9b57e2cf43911d0d352e2916ab93(layerEnumerator);
                }
            }
            // result may be empty while stirrupPolyLines2D is non-null. This happens when every
            // layer's outlines produced no segments.
            return result;
        }
    }
}
