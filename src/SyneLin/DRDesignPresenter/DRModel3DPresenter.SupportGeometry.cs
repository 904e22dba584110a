/*
 * Builds a map from string keys to numbered groups of 3D points, where each group is one polyline,
 * for a single member part and support index. The method first resolves the member part, its model
 * line and a four-entry cross-section, and returns null if any of them is absent. It then fills
 * the result in a fixed order: mark lines, support and edge lines, outline lines, two theoretical
 * offset lines and an optional half group. A SupportContext holds the support index and member
 * part. Its MatchesSupport and MatchesEdge methods are the predicates for the two FirstOrDefault
 * searches. When supportOnly is set and a support mark is drawn, the method stops after the mark
 * and support entries.
 */
using CI.Geometry3D;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using App.Singletons;
#pragma warning disable
namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// 表示材の３Ｄモデルを表現するクラスＤＲＭｏｄｅｌ３Ｄに対する画面表現を操作するクラスです。
    /// </summary>
    public static partial class DRModel3DPresenter
    {
        /// <summary>
        /// 部材メインロジック。
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>>> BuildSupportGeometry(IDRModel3D model, int memberPartId, int supportIndex, bool supportOnly)
        {
            // Both context fields must be set before the FirstOrDefault calls below, because
            // MatchesSupport and MatchesEdge are bound to this instance and read its state when
            // the predicates run.
            DRModel3DPresenter.SupportContext context = new DRModel3DPresenter.SupportContext();
            context.supportIndex = supportIndex;
            context.memberPart = SingletonHolder0343.Invoke(SharedMarker014.Invoke(model), memberPartId);
            // The member part and the object read from it through SharedInstanceHolder098 feed the
            // attribute, base height and edge lookups later on. If either is null, the method
            // returns null instead of a partly filled map.
            if ((object)context.memberPart == null || (object)SharedInstanceHolder098.Invoke(context.memberPart) == null)
            {
                return null;
            }
            System.Tuple<CI.Geometry2D.IPolyLine2D, System.Windows.Vector> modelLine = 
                (object)context.memberPart != null ? InstanceHolder0727.InvokeStatic(model, context.memberPart) : null;
            // The value read from the polyline's point collection must equal 4. Later code reads
            // entries 0, 1 and 2 and a first point through TokenHolder088, so any other count
            // makes the whole call return null.
            if (modelLine == null || ((object)InstanceHolder1384.Invoke(modelLine) == null || ((object)SharedInstanceHolder098.Invoke(context.memberPart) == null || SingletonHolder0882.Invoke(SingletonHolder0525.Invoke(InstanceHolder1384.Invoke(modelLine))) != 4)))
            {
                return null;
            }
            SyneLin.DRDesign.IPointSupportParam pointSupportParam = SingletonHolder1143.Invoke(SharedMarker014.Invoke(model), context.supportIndex);
            // With no point support parameter for this index, frameDistance becomes 0. That fails
            // the near-zero test further down, so no mark and no support line are produced.
            double frameDistance = (object)pointSupportParam != null ? SelfHolder070.Invoke(pointSupportParam) : 0d;
            // Takes the first PointSupport3D in the model's collection that context.MatchesSupport
            // accepts. A null result also skips the mark section.
            SyneLin.DRDesign.PointSupport3D pointSupport = System.Linq.Enumerable.FirstOrDefault<SyneLin.DRDesign.PointSupport3D>(System.Linq.Enumerable.OfType<SyneLin.DRDesign.PointSupport3D>((System.Collections.IEnumerable)StaticHolder041.Invoke(SharedMarker014.Invoke(model))), new System.Func<SyneLin.DRDesign.PointSupport3D, bool>(context.MatchesSupport));
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>>> result = SingletonHolder1146.InvokeStatic();
            SyneLin.DRDesign.Member1DAttribute attribute = GetMember1DAttribute(model, SingletonHolder098.Invoke(SharedInstanceHolder098.Invoke(context.memberPart)));
            System.Windows.Media.Matrix matrix;

            System.Windows.Media.Matrix sourceMatrix;

            // Without an attribute the matrix is default(System.Windows.Media.Matrix), which WPF
            // treats as the identity transform. With the default, the 2D points below are used
            // unchanged.
            if ((object)attribute == null)
            {
                System.Windows.Media.Matrix emptyMatrix;

                emptyMatrix = default(System.Windows.Media.Matrix);
                sourceMatrix = emptyMatrix;
            }
            else
            {
                sourceMatrix = TokenHolder012.Invoke(attribute);
            }
            matrix = sourceMatrix;
            System.Windows.Media.Matrix workMatrix;
            workMatrix = default(System.Windows.Media.Matrix);
            // workMatrix is filled from matrix and then altered in place by InstanceHolder1104.
            // Only the cross-section is transformed with workMatrix. The untouched matrix is still
            // used below to map corner points and midpoints.
            StaticHolder110.InvokeStatic(ref workMatrix, matrix);
            InstanceHolder1104.InvokeStatic(ref workMatrix);
            CI.Geometry2D.IPolyLine2D crossSection = TransformCrossSection(InstanceHolder1384.Invoke(modelLine), workMatrix);
            // angle comes from the direction between cross-section entries 0 and 2, after each is
            // converted by SingletonHolder15.
            double angle = StaticHolder032.InvokeStatic(InstanceHolder0439.InvokeStatic(SingletonHolder0965.InvokeStatic(InstanceHolder0319.InvokeStatic(SingletonHolder15.InvokeStatic(SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 0))), SingletonHolder15.InvokeStatic(SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 2)))))));

            System.Windows.Media.Matrix rotation;
            rotation = default(System.Windows.Media.Matrix);
            SingletonHolder76.InvokeStatic(ref rotation, angle);
            // The rotation built from angle is applied to the direction from the TokenHolder088
            // point to entry 0. The resulting angle is then compared with 90 using a tolerance of
            // 0.001.
            bool isVertical = InstanceHolder0327.InvokeStatic(StaticHolder032.InvokeStatic(InstanceHolder0439.InvokeStatic(BraidRest.InvokeStatic(ref rotation, SingletonHolder0965.InvokeStatic(InstanceHolder0319.InvokeStatic(SingletonHolder15.InvokeStatic(TokenHolder088.Invoke(crossSection)), SingletonHolder15.InvokeStatic(SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 0)))))))), 90d, 0.001);
            double baseHeight = DefaultMarker087.InvokeStatic(model, SharedInstanceHolder098.Invoke(context.memberPart));
            // height is the member part's SingletonHolder0143 value plus the base height. For
            // example, a base height of 1.5 and a value of 0.3 give 1.8. Every MakePoint3D call
            // below passes this same height.
            double height = SingletonHolder0143.Invoke(context.memberPart) + baseHeight;
            CI.Geometry2D.IdaComPoint2D startPoint = SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 0));
            CI.Geometry2D.IdaComPoint2D endPoint = SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 2));
            // The corners are mapped through matrix, not workMatrix, before they are lifted to 3D.
            System.Windows.Point start2D = StaticHolder142.InvokeStatic(ref matrix, SingletonHolder15.InvokeStatic(startPoint));
            MakePoint3D(start2D, height);
            System.Windows.Point end2D = StaticHolder142.InvokeStatic(ref matrix, SingletonHolder15.InvokeStatic(endPoint));
            CI.Geometry3D.Point3D endPoint3D = MakePoint3D(end2D, height);
            System.Collections.Generic.List<CI.Geometry3D.Point3D> points = InstanceHolder0648.InvokeStatic();
            System.Collections.Generic.IList<CI.Geometry3D.Point3D> supportLine = null;
            // direction runs from the mapped start corner to the mapped end corner. Its components
            // give the normal used for the short mark across the member.
            CI.GiCL2D.Direction direction = InstanceHolder0319.InvokeStatic(start2D, end2D);
            System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> lines = null;
            // The mark section needs a matching PointSupport3D and a frameDistance that is not
            // within 0.000001 of zero.
            if ((object)pointSupport != null && !InstanceHolder0899.InvokeStatic(frameDistance, 0.000001))
            {
                System.Windows.Point midPoint = default(System.Windows.Point);
                // The midpoint averages the unmapped corners and is mapped afterwards. For
                // example, corners (0,0) and (2,4) give (1,2) before the matrix is applied.
                SingletonHolder134.InvokeStatic(ref midPoint, (startPoint.X + endPoint.X) / 2d, (startPoint.Y + endPoint.Y) / 2d);
                CI.Geometry3D.Point3D mid3D = MakePoint3D(StaticHolder142.InvokeStatic(ref matrix, midPoint), height);
                CI.Geometry3D.IPoint3D supportRefPoint = (object)SupportPointCaster.Invoke(pointSupport) as CI.Geometry3D.IPoint3D;
                System.Collections.Generic.List<CI.Geometry3D.Point3D> supportPoints = InstanceHolder0648.InvokeStatic();
                InstanceHolder0259.Invoke(supportPoints, mid3D);
                // supportLine runs from the lifted midpoint to the support's reference point. It
                // is drawn later either on its own, in the supportOnly case, or as group 1 of the
                // support and edge map.
                InstanceHolder0259.Invoke(supportPoints, (object)supportRefPoint as CI.Geometry3D.Point3D);
                supportLine = supportPoints;
                System.Windows.Vector normal = InstanceHolder0942.InvokeStatic(new System.Windows.Vector(InstanceHolder0938.InvokeStatic(ref direction), DirectionY.InvokeStatic(ref direction)));
                // markStart and markEnd combine the mapped midpoint with the normal scaled by 0.3,
                // using two different helpers, and are lifted to height. Together they form the
                // only group, index 0, of the mark map.
                CI.Geometry3D.Point3D markStart = MakePoint3D(InstanceHolder1147.InvokeStatic(StaticHolder142.InvokeStatic(ref matrix, midPoint), VectorScaler.InvokeStatic(normal, 0.3)), height);
                CI.Geometry3D.Point3D markEnd = MakePoint3D(SingletonHolder1417.InvokeStatic(StaticHolder142.InvokeStatic(ref matrix, midPoint), VectorScaler.InvokeStatic(normal, 0.3)), height);
                System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> markLines = IntPointGroupMapFactory.InvokeStatic();
                System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> markTarget = markLines;
                int markIndex = 0;
                System.Collections.Generic.List<CI.Geometry3D.Point3D> markPoints = InstanceHolder0648.InvokeStatic();
                InstanceHolder0259.Invoke(markPoints, markStart);
                InstanceHolder0259.Invoke(markPoints, markEnd);
                InstanceHolder124.Invoke(markTarget, markIndex, markPoints);
                System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> markResult = markLines;
                // The mark map is stored under the key returned by InstanceHolder1423. In the
                // supportOnly case it is the only entry besides the support line.
                SelfHolder0552.Invoke(result, InstanceHolder1423.InvokeStatic(), markResult);
                // In supportOnly mode the method returns here with two entries. The support line
                // is stored as group 0 under the same key that the full path uses for its support
                // and edge map.
                if (supportOnly)
                {
                    System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> bottomLines = IntPointGroupMapFactory.InvokeStatic();
                    InstanceHolder124.Invoke(bottomLines, 0, supportLine);
                    lines = bottomLines;
                    SelfHolder0552.Invoke(result, SingletonHolder0752.InvokeStatic(), lines);
                    return result;
                }
            }
            // A fresh map starts the support and edge entry. If a support line was built, it
            // becomes group 1 here.
            lines = IntPointGroupMapFactory.InvokeStatic();
            if (supportLine != null)
            {
                InstanceHolder0689.Invoke(lines, 1, supportLine);
            }
            CI.Geometry3D.Vector3D edgeDirection = default(CI.Geometry3D.Vector3D);
            // The edge block runs only when InstanceHolder074 accepts the member part's
            // InstanceHolder0179 value against 0 with tolerance 0.001. The same value then serves
            // as the length multiplier for the edge segment. When the block runs, lines is
            // replaced by a new map, so the support line stored just above is not kept in the
            // result.
            if (InstanceHolder074.InvokeStatic(InstanceHolder0179.Invoke(context.memberPart), 0d, 0.001))
            {
                lines = IntPointGroupMapFactory.InvokeStatic();
                // The edge is the first entry from the list for the member's related object,
                // called with false, that context.MatchesEdge accepts. Without a match the whole
                // call returns null.
                SyneLin.DRDesign.MemberPartEdgeData edge = System.Linq.Enumerable.FirstOrDefault<SyneLin.DRDesign.MemberPartEdgeData>((System.Collections.Generic.IEnumerable<SyneLin.DRDesign.MemberPartEdgeData>)SingletonHolder0172.Invoke(model, SingletonHolder098.Invoke(SharedInstanceHolder098.Invoke(context.memberPart)), false), new System.Func<SyneLin.DRDesign.MemberPartEdgeData, bool>(context.MatchesEdge));
                if ((object)edge == null)
                {
                    return null;
                }

                CI.Geometry3D.Point3D edgeStart, edgeEnd;

                System.Windows.Point edgePoint = SelfHolder1182.Invoke(edge);
                double startX = SingletonHolder1284.InvokeStatic(ref edgePoint);
                edgePoint = StaticHolder045.Invoke(edge);
                // edgeDirection is built from the SelfHolder1182 point minus the StaticHolder045
                // point, with the middle component fixed at 0. For example, points (4,1) and (1,5)
                // give (3, 0, -4) before SingletonHolder0712 is applied.
                double deltaX = startX - SingletonHolder1284.InvokeStatic(ref edgePoint);
                double deltaY = 0d;

                edgePoint = SelfHolder1182.Invoke(edge);
                double startY = SingletonHolder130.InvokeStatic(ref edgePoint);
                edgePoint = StaticHolder045.Invoke(edge);
                SelfHolder1422.InvokeStatic(ref edgeDirection, deltaX, deltaY, startY - SingletonHolder130.InvokeStatic(ref edgePoint));
                edgeDirection = SingletonHolder0712.InvokeStatic(ref edgeDirection);

                edgePoint = StaticHolder045.Invoke(edge);
                double firstX = SingletonHolder1284.InvokeStatic(ref edgePoint);
                double firstHeight = height;
                edgePoint = StaticHolder045.Invoke(edge);
                // Each edge end takes the 2D X as its first coordinate, height as its second and
                // the 2D Y as its third. edgeStart comes from the StaticHolder045 point and
                // edgeEnd from the SelfHolder1182 point.
                edgeStart = InstanceHolder0877.InvokeStatic(firstX, firstHeight, SingletonHolder130.InvokeStatic(ref edgePoint));
                edgePoint = SelfHolder1182.Invoke(edge);
                double secondX = SingletonHolder1284.InvokeStatic(ref edgePoint);
                double secondHeight = height;
                edgePoint = SelfHolder1182.Invoke(edge);
                edgeEnd = InstanceHolder0877.InvokeStatic(secondX, secondHeight, SingletonHolder130.InvokeStatic(ref edgePoint));
                // Orientation decides which end stays fixed. Forward moves edgeEnd to edgeStart
                // plus direction times the member value; any other orientation moves edgeStart
                // back from edgeEnd. For example, a coordinate of 1, a direction component of 0.6
                // and a value of 2 give 2.2.
                if (InstanceHolder0415.Invoke(context.memberPart) == SyneLin.DRDesign.EdgeOrientationType.Forward)
                {
                    BinLid.Invoke(edgeEnd, InstanceHolder1427.Invoke(edgeStart) + DefaultMarker030.InvokeStatic(ref edgeDirection) * InstanceHolder0179.Invoke(context.memberPart));
                    SingletonHolder0562.Invoke(edgeEnd, StackPost.Invoke(edgeStart) + InstanceHolder1028.InvokeStatic(ref edgeDirection) * InstanceHolder0179.Invoke(context.memberPart));
                }
                else
                {
                    BinLid.Invoke(edgeStart, InstanceHolder1427.Invoke(edgeEnd) - DefaultMarker030.InvokeStatic(ref edgeDirection) * InstanceHolder0179.Invoke(context.memberPart));
                    SingletonHolder0562.Invoke(edgeStart, StackPost.Invoke(edgeEnd) - InstanceHolder1028.InvokeStatic(ref edgeDirection) * InstanceHolder0179.Invoke(context.memberPart));
                }
                System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> edgeTarget = lines;
                // The edge group's index is one more than the value InstanceHolder0403 reads from
                // lines, so it does not reuse an index already present in the map.
                int edgeIndex = InstanceHolder0403.Invoke(lines) + 1;
                System.Collections.Generic.List<CI.Geometry3D.Point3D> edgePoints = InstanceHolder0648.InvokeStatic();
                InstanceHolder0259.Invoke(edgePoints, edgeStart);
                InstanceHolder0259.Invoke(edgePoints, edgeEnd);
                InstanceHolder0689.Invoke(edgeTarget, edgeIndex, edgePoints);
            }
            // The support and edge map is stored under the SingletonHolder0752 key, which is the
            // same key the supportOnly path fills.
            SelfHolder0552.Invoke(result, SingletonHolder0752.InvokeStatic(), lines);
            System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> outlineLines = IntPointGroupMapFactory.InvokeStatic();
            // The outline map starts with group 0 holding the points list created near the start
            // of the method.
            InstanceHolder124.Invoke(outlineLines, 0, points);
            lines = outlineLines;
            if (InstanceHolder074.InvokeStatic(InstanceHolder0179.Invoke(context.memberPart), 0d, 0.001))
            {
                SingletonHolder004.Invoke(lines);
                // topForX and topForZ are aliases of topPoint, because Point3D is a reference type
                // here, as its use with the as operator shows. All three setters therefore write
                // into one object.
                CI.Geometry3D.Point3D topPoint = SingletonHolder0284.InvokeStatic();
                CI.Geometry3D.Point3D topForX = topPoint;
                CI.Geometry2D.IdaComPoint2D topStart = SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 0));
                BinLid.Invoke(topForX, topStart.X);
                // The top point sits at the member value plus baseHeight, which equals height. It
                // uses raw cross-section coordinates: entry 0's X and entry 2's Y.
                SingletonHolder0293.Invoke(topPoint, SingletonHolder0143.Invoke(context.memberPart) + baseHeight);
                CI.Geometry3D.Point3D topForZ = topPoint;
                CI.Geometry2D.IdaComPoint2D topEnd = SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 2));
                SingletonHolder0562.Invoke(topForZ, topEnd.Y);
                CI.Geometry3D.Point3D topLinePoint = topPoint;
                CI.Geometry3D.Point3D bottomPoint = SingletonHolder0284.InvokeStatic();
                CI.Geometry3D.Point3D bottomForX = bottomPoint;
                CI.Geometry2D.IdaComPoint2D bottomStart = SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 0));
                BinLid.Invoke(bottomForX, bottomStart.X);
                // The bottom point shares the top point's other two coordinates but sits at
                // baseHeight. The segment is therefore vertical. For example, with base 1.5 and
                // value 0.3 it runs from 1.8 down to 1.5.
                SingletonHolder0293.Invoke(bottomPoint, baseHeight);
                CI.Geometry3D.Point3D bottomForZ = bottomPoint;
                CI.Geometry2D.IdaComPoint2D bottomEnd = SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 2));
                SingletonHolder0562.Invoke(bottomForZ, bottomEnd.Y);
                CI.Geometry3D.Point3D bottomLinePoint = bottomPoint;
                System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> outlineTarget = lines;
                // The vertical segment is placed one index past the value InstanceHolder0403 reads
                // from lines.
                int outlineIndex = InstanceHolder0403.Invoke(lines) + 1;
                System.Collections.Generic.List<CI.Geometry3D.Point3D> outlinePoints = InstanceHolder0648.InvokeStatic();
                InstanceHolder0259.Invoke(outlinePoints, topLinePoint);
                InstanceHolder0259.Invoke(outlinePoints, bottomLinePoint);
                InstanceHolder0689.Invoke(outlineTarget, outlineIndex, outlinePoints);
            }
            // The outline map is stored under the SingletonHolder1033 key. If the edge test
            // failed, it holds only group 0.
            SelfHolder0552.Invoke(result, SingletonHolder1033.InvokeStatic(), lines);
            System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> theoreticalLines = IntPointGroupMapFactory.InvokeStatic();
            // The origin (0,0,0) is the third point of every plane matrix built below.
            CI.Geometry3D.Point3D origin = SingletonHolder0284.InvokeStatic();
            BinLid.Invoke(origin, 0d);
            SingletonHolder0293.Invoke(origin, 0d);
            SingletonHolder0562.Invoke(origin, 0d);
            CI.Geometry3D.IPoint3D basePoint = origin;
            // midSide comes from cross-section entry 1 and firstSide from the TokenHolder088
            // point, both lifted to height. Together with the origin they define the plane passed
            // to InstanceHolder0694 with Plane.ZX.
            CI.Geometry3D.Point3D midSide = MakePoint3D(SingletonHolder15.InvokeStatic(SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 1))), height);
            CI.Geometry3D.Point3D firstSide = MakePoint3D(SingletonHolder15.InvokeStatic(TokenHolder088.Invoke(crossSection)), height);
            CI.Geometry3D.IMatrix44 planeMatrix = null;
            // A null plane matrix skips the group. If both planes fail, theoreticalLines is still
            // stored, but empty.
            planeMatrix = InstanceHolder0694.InvokeStatic(firstSide, midSide, basePoint, CI.Geometry3D.Plane.ZX);
            if ((object)planeMatrix != null)
            {
                CI.Geometry3D.IPoint3D localPoint = SharedInstanceHolder113.Invoke(planeMatrix, MakePoint3D(SingletonHolder15.InvokeStatic(SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 2))), height));
                // lowerPoint is entry 2, lifted to height, taken into plane-local coordinates and
                // back to model coordinates.
                CI.Geometry3D.Point3D lowerPoint = (object)InstanceHolder1209.Invoke(planeMatrix, localPoint) as CI.Geometry3D.Point3D;
                TokenHolder103.Invoke(planeMatrix, MakePoint3D(SingletonHolder15.InvokeStatic(SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 2))), height));
                localPoint = SharedInstanceHolder113.Invoke(planeMatrix, lowerPoint);
                // Moving along the local coordinate read by InstanceHolder0829 by the member's
                // SelfHolder0912 value gives upperPoint. For example, a local 1.0 and a value of
                // 0.25 give 1.25.
                SingletonHolder22.Invoke(localPoint, InstanceHolder0829.Invoke(localPoint) + SelfHolder0912.Invoke(context.memberPart));
                CI.Geometry3D.Point3D upperPoint = (object)InstanceHolder1209.Invoke(planeMatrix, localPoint) as CI.Geometry3D.Point3D;
                System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> theoreticalTarget = theoreticalLines;
                int theoreticalIndex = 0;
                System.Collections.Generic.List<CI.Geometry3D.Point3D> theoreticalPoints = InstanceHolder0648.InvokeStatic();
                InstanceHolder0259.Invoke(theoreticalPoints, lowerPoint);
                InstanceHolder0259.Invoke(theoreticalPoints, upperPoint);
                InstanceHolder124.Invoke(theoreticalTarget, theoreticalIndex, theoreticalPoints);
            }

            planeMatrix = InstanceHolder0694.InvokeStatic(firstSide, midSide, basePoint, CI.Geometry3D.Plane.ZX);
            if ((object)planeMatrix != null)
            {
                CI.Geometry3D.IPoint3D secondLocal = SharedInstanceHolder113.Invoke(planeMatrix, MakePoint3D(SingletonHolder15.InvokeStatic(SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 2))), height));
                CI.Geometry3D.Point3D secondStart = (object)InstanceHolder1209.Invoke(planeMatrix, secondLocal) as CI.Geometry3D.Point3D;
                TokenHolder103.Invoke(planeMatrix, MakePoint3D(SingletonHolder15.InvokeStatic(SelfHolder074.Invoke(SingletonHolder1005.Invoke(SingletonHolder0525.Invoke(crossSection), 2))), height));
                secondLocal = SharedInstanceHolder113.Invoke(planeMatrix, secondStart);
                // The second group starts at the same corner but subtracts the InstanceHolder0572
                // value, so it extends the opposite way along the same local axis. For example,
                // 1.0 minus 0.4 gives 0.6.
                SingletonHolder22.Invoke(secondLocal, InstanceHolder0829.Invoke(secondLocal) - InstanceHolder0572.Invoke(context.memberPart));
                CI.Geometry3D.Point3D secondEnd = (object)InstanceHolder1209.Invoke(planeMatrix, secondLocal) as CI.Geometry3D.Point3D;
                System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> secondTarget = theoreticalLines;
                int secondIndex = 1;
                System.Collections.Generic.List<CI.Geometry3D.Point3D> secondPoints = InstanceHolder0648.InvokeStatic();
                InstanceHolder0259.Invoke(secondPoints, secondStart);
                InstanceHolder0259.Invoke(secondPoints, secondEnd);
                InstanceHolder124.Invoke(secondTarget, secondIndex, secondPoints);
            }
            // Groups 0 and 1 of the theoretical map are stored under the SingletonHolder1363 key.
            SelfHolder0552.Invoke(result, SingletonHolder1363.InvokeStatic(), theoreticalLines);
            // The half group is built only when the member's InstanceHolder0494 value is not
            // within 0.000000001 of zero.
            if (!InstanceHolder0899.InvokeStatic(InstanceHolder0494.Invoke(context.memberPart), 0.000000001))
            {
                CI.Geometry3D.Point3D halfStart = SingletonHolder0284.InvokeStatic();
                // halfStart takes midSide's first and third coordinates and height as its middle
                // coordinate. It then becomes the second point of a new plane built with firstSide
                // and the origin.
                BinLid.Invoke(halfStart, InstanceHolder1427.Invoke(midSide));
                SingletonHolder0293.Invoke(halfStart, height);
                SingletonHolder0562.Invoke(halfStart, StackPost.Invoke(midSide));
                CI.Geometry3D.Point3D halfBase = halfStart;
                CI.Geometry3D.Point3D halfTop = SingletonHolder0284.InvokeStatic();
                planeMatrix = InstanceHolder0694.InvokeStatic(firstSide, halfBase, basePoint, CI.Geometry3D.Plane.ZX);
                System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> halfLines;
                if ((object)planeMatrix != null)
                {
                    // With a plane, halfTop is halfBase moved by 0.1 along the local coordinate
                    // read by InstanceHolder0829. Without one, halfTop stays the fresh point from
                    // SingletonHolder0284.
                    TokenHolder103.Invoke(planeMatrix, halfTop);
                    CI.Geometry3D.IPoint3D halfLocal = SharedInstanceHolder113.Invoke(planeMatrix, halfBase);
                    SingletonHolder22.Invoke(halfLocal, InstanceHolder0829.Invoke(halfLocal) + 0.1);
                    halfTop = (object)InstanceHolder1209.Invoke(planeMatrix, halfLocal) as CI.Geometry3D.Point3D;
                }
                System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> halfMap = IntPointGroupMapFactory.InvokeStatic();
                System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<CI.Geometry3D.Point3D>> halfTarget = halfMap;
                int halfIndex = 0;
                System.Collections.Generic.List<CI.Geometry3D.Point3D> halfPoints = InstanceHolder0648.InvokeStatic();
                InstanceHolder0259.Invoke(halfPoints, halfBase);
                InstanceHolder0259.Invoke(halfPoints, halfTop);
                // The third point of the group puts the InstanceHolder0494 value in the first
                // coordinate and 0 in the other two. Group 0 therefore holds three points.
                InstanceHolder0259.Invoke(halfPoints, InstanceHolder0877.InvokeStatic(InstanceHolder0494.Invoke(context.memberPart), 0d, 0d));
                InstanceHolder124.Invoke(halfTarget, halfIndex, halfPoints);
                halfLines = halfMap;

                // The half map is stored under the SingletonHolder60 key. Without it, the result
                // ends with the theoretical entry.
                SelfHolder0552.Invoke(result, SingletonHolder60.InvokeStatic(), halfLines);
            }
            return result;
        }


    }
}
