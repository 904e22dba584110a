/*
 * Turns a plate description into a Tekla contour plate. It first builds a plane orientation matrix
 * from the plate's data, then creates the plate and sets its properties, including a thickness
 * scaled by 1000. It then walks the plate's outline segments in index order and adds contour
 * points to the plate, converting each 2D outline point to a global point in millimetres through
 * ToGlobalPoint. A line segment adds one plain point, and an arc segment adds two points: one
 * carrying an arc-point chamfer with the arc's radius, then one plain point.
 */
namespace App.Singletons {
    internal class PlateExporter : PrideZa.TeklaStructuresPlugin.Exporters.IExporter {
        private readonly PrideZa.TeklaStructuresPlugin.Exporters.IExportContext m_context;
        /// <summary>
        /// The stored context is read only in ToGlobalPoint, when each contour point is built.
        /// </summary>
        public PlateExporter(PrideZa.TeklaStructuresPlugin.Exporters.IExportContext context) {
            m_context = context;
        }
        private static readonly PrideZa.Diagnostics.IIdeaLogger Logger =
           InstanceHolder0842.InvokeStatic(ResourceStrings.GetString(13167));
        public object GetTeklaStructureObject(object no) {
            // Any input that is not PlateData, including null, gives null rather than an
            // exception.
            if (!(no is SyneLin.OpenModel.Connection.PlateData plateData)) {
                return null;
            }
            // The matrix is filled in four steps: one call takes a point made of three values from
            // one plate member, and three calls each take a vector made of the same three
            // component readers applied to a different plate member.
            CI.Geometry3D.Matrix44 planeOrientation = SelfHolder065.InvokeStatic();
            InstanceHolder342.Invoke(planeOrientation,
                Holder056.InvokeStatic(SingletonHolder1013.Invoke(
                    SingletonHolder0972.Invoke(plateData)),
                    TaskRunnerHolder.Invoke(
                        SingletonHolder0972.Invoke(plateData)),
                    InstanceHolder202.Invoke(
                        SingletonHolder0972.Invoke(plateData))));
            InstanceHolder80.Invoke(planeOrientation,
                new CI.Geometry3D.Vector3D(
                    Holder12.Invoke(
                        Sentinel031.Invoke(plateData)),
                    InstanceHolder1256.Invoke(
                        Sentinel031.Invoke(plateData)),
                    InstanceHolder84.Invoke(
                        Sentinel031.Invoke(plateData))));
            InstanceHolder1027.Invoke(planeOrientation,
                new CI.Geometry3D.Vector3D(
                    Holder12.Invoke(
                        InstanceHolder0493.Invoke(plateData)),
                    InstanceHolder1256.Invoke(
                        InstanceHolder0493.Invoke(plateData)),
                    InstanceHolder84.Invoke(
                        InstanceHolder0493.Invoke(plateData))));
            InstanceHolder0433.Invoke(planeOrientation,
                new CI.Geometry3D.Vector3D(
                    Holder12.Invoke(
                        Sentinel002.Invoke(plateData)),
                    InstanceHolder1256.Invoke(
                        Sentinel002.Invoke(plateData)),
                    InstanceHolder84.Invoke(
                        Sentinel002.Invoke(plateData))));
            // The finished matrix is passed to every ToGlobalPoint call below, so it must be fully
            // set before the outline loop runs.
            var toGlobal = planeOrientation;
            Tekla.Structures.Model.ContourPlate plate = InstanceHolder43.InvokeStatic();
            Holder107.Invoke(
                Holder75.Invoke(plate),
                ResourceStrings.GetString(13143));
            InstanceHolder1233.Invoke(plate,
                InstanceHolder1037.Invoke(plateData));
            // The plate value is multiplied by 1000 before the static call, and the result is cast
            // to int, so 0.012 becomes 12 before that call.
            int thickness = (int)InstanceHolder0673.InvokeStatic(
                SelfHolder143.Invoke(plateData) * 1000);
            // The integer thickness is formatted into a resource string and applied to the plate.
            Sentinel086.Invoke(
                SingletonHolder134.Invoke(plate),
                InstanceHolder1403.InvokeStatic(
                    ResourceStrings.GetString(13156), thickness));
            // The extra resource string is applied only when this flag on the plate data is true.
            if (SelfHolder041.Invoke(plateData)) {
                SingletonHolder0703.Invoke(plate,
                    ResourceStrings.GetString(12509));
            }
            Tekla.Structures.Geometry3d.Point tsPoint;
            // The segment count is read again on each pass, and segments are visited in index
            // order, because Tekla joins contour points in the order they are added.
            for (int i = 0;
                i <
                SegmentCountReader.Invoke(
                    InstanceHolder0712.Invoke(
                        SingletonHolder0933.Invoke(
                            Holder0972.Invoke(plateData))));
                i++) {
                SyneLin.OpenModel.Geometry2D.Segment2D segment =
                    InstanceHolder0714.Invoke(
                        InstanceHolder0712.Invoke(
                            SingletonHolder0933.Invoke(
                                Holder0972.Invoke(plateData))), i);
                Tekla.Structures.Model.ContourPoint contourPoint = SingletonHolder0402.InvokeStatic();
                // For a line segment, only the point read by InstanceHolder0674 is added, with a
                // chamfer from InstanceHolder862.
                if (segment is SyneLin.OpenModel.Geometry2D.LineSegment2D lineSegment) {
                    tsPoint = ToGlobalPoint(InstanceHolder0674.Invoke(lineSegment), toGlobal);
                    InstanceHolder1246.Invoke(contourPoint, tsPoint);
                    SingletonHolder1402.Invoke(contourPoint, InstanceHolder862.InvokeStatic());
                    bool result = SingletonHolder070.Invoke(plate, contourPoint);
                } else if (segment is SyneLin.OpenModel.Geometry2D.ArcSegment2D arcSegment) {
                    SyneLin.OpenModel.Geometry2D.Point2D startPoint;
                    // This is a reference comparison, so only the very object at index 0 counts as
                    // the first segment; the arc's start then comes from the outline itself rather
                    // than from a previous segment.
                    if ((object)arcSegment == InstanceHolder0714.Invoke(
                            InstanceHolder0712.Invoke(
                                SingletonHolder0933.Invoke(
                                    Holder0972.Invoke(plateData))), 0)) {
                        startPoint =
                            InstanceHolder942.Invoke(
                                SingletonHolder0933.Invoke(
                                    Holder0972.Invoke(plateData)));
                    } else {
                        // For any later arc, the start is the InstanceHolder0674 point of segment
                        // i - 1.
                        startPoint =
                            InstanceHolder0674.Invoke(
                                InstanceHolder0714.Invoke(
                                    InstanceHolder0712.Invoke(
                                        SingletonHolder0933.Invoke(
                                            Holder0972.Invoke(plateData))), i -
                                    1));
                    }
                    (SyneLin.OpenModel.Geometry2D.Point2D centre, double radius) =
                        ArcGeometryHelper.CircleFromThreePoints(startPoint,
                            InstanceHolder0674.Invoke(arcSegment),
                            Holder134.Invoke(arcSegment));
                    // The contour point for Holder134's point carries the arc-point chamfer, so
                    // Tekla bends the edge through it.
                    tsPoint = ToGlobalPoint(
                        Holder134.Invoke(arcSegment), toGlobal);
                    Tekla.Structures.Model.Chamfer chamfer = InstanceHolder862.InvokeStatic();
                    InstanceHolder0484.Invoke(chamfer,
                        Tekla.Structures.Model.Chamfer.ChamferTypeEnum.CHAMFER_ARC_POINT);
                    // The radius from CircleFromThreePoints is in model units and is converted to
                    // millimetres, the same unit as the contour points.
                    InstanceHolder392.Invoke(chamfer,
                        UnitExtensions.ToMillimetres(radius));
                    Tekla.Structures.Model.Chamfer chamfer2 = chamfer;
                    InstanceHolder1246.Invoke(contourPoint, tsPoint);
                    SingletonHolder1402.Invoke(contourPoint, chamfer2);
                    bool result2 = SingletonHolder070.Invoke(plate, contourPoint);
                    // A new ContourPoint is created so the second point of the arc does not reuse
                    // the object already added with the arc chamfer.
                    contourPoint = SingletonHolder0402.InvokeStatic();
                    tsPoint = ToGlobalPoint(
                        InstanceHolder0674.Invoke(arcSegment), toGlobal);
                    InstanceHolder1246.Invoke(contourPoint, tsPoint);
                    SingletonHolder1402.Invoke(contourPoint,
                        InstanceHolder862.InvokeStatic());
                    SingletonHolder070.Invoke(plate, contourPoint);
                }
            }

            return plate;
        }
        private Tekla.Structures.Geometry3d.Point ToGlobalPoint(
            SyneLin.OpenModel.Geometry2D.Point2D point2D, CI.Geometry3D.Matrix44 toGlobal) {
            // The 2D point is placed on the plate's own plane with z set to 0.0 before the matrix
            // maps it to global coordinates.
            CI.Geometry3D.Point3D point3D = Holder056.InvokeStatic(
                Holder120.Invoke(point2D),
                InstanceHolder0242.Invoke(point2D), 0.0);
            CI.Geometry3D.IPoint3D iPoint3D = SelfHolder108.Invoke(
                toGlobal, point3D);
            // Each global coordinate is converted to millimetres separately, and the result is
            // combined with a value taken from the export context.
            return SingletonHolder062.InvokeStatic(
                Holder067.InvokeStatic(
                    UnitExtensions.ToMillimetres(
                        InstanceHolder282.Invoke(iPoint3D)),
                    UnitExtensions.ToMillimetres(
                        SingletonHolder1253.Invoke(iPoint3D)),
                    UnitExtensions.ToMillimetres(
                        InstanceHolder0063.Invoke(iPoint3D))),
                InstanceHolder462.Invoke(
                    m_context));
        }
    }
}
