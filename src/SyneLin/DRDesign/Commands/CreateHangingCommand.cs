/*
 * Builds hanging anchor reinforcement for 2D and 3D design models. Two builders lay bars out along
 * a range, and two others add an anchor link with an optional support. Each method first derives
 * the hanging centre line from the parameters and the polygon through GetHangingPolyLine, and it
 * stops when that returns null. The range comes from the region of the member part's kind. It is
 * corrected against the first result bar's line, its second point, both end types and an
 * inside-intersection result, and every bar of the matching type is laid out along it. The support
 * methods place the link's end by anchor geometry and, when dowel anchorage is set, attach a point
 * support there.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.Material;
using SyneLin.DRDesign;
using SyneLin.DRDesignDRModel2DClearSript;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesign.Commands;

/// <summary>
/// Create hanging anchor reinforcement based on specified parameters.
/// </summary>
public sealed partial class CreateHangingCommand : DRDesignCommandBase
{
    private static void BuildHangingLine2D(IDRModel2D model, IHangingParam hangingParam,
         IList<IReinforcement2D> resultReinfs, IPolygon2D polygon)
    {
        // Define polyline of hanging centre line
        IPolyLine2D hangingPL = GetHangingPolyLine(model, hangingParam, polygon);
        // A null centre line means no layout happens and the result bars are left as they are.
        if (hangingPL == null)
        {
            return;
        }

        // Define transformation to model
        Matrix44 model2DTransform = Member2DHelper.GetModel2DTransformation();

        // The map holds a single pair, key 0 with value 1, and this same map is handed to every
        // bar's layout call.
        var heightRatios = new Dictionary<double, double>();
        heightRatios.Add(0d, 1d);

        // Look for intersection
        IRegion2D hangingReg = model.Geometry.GetRegion(hangingParam.MemberPart2D.Kind);
        // The first result entry is the reference bar: its kind selects the intersection, and its
        // polyline and second point feed the range correction used for all bars.
        var hamgingReinf = resultReinfs.FirstOrDefault() as Hanging;
        var getPl2DRange = intersectionGetter.GetInsideIntersection(model, hamgingReinf.Kind);
        // Two end types are passed. The first is always LongReinfEndType. The second is None for
        // StraightAnchorSingleBar and otherwise equals the first.
        IPolyLine2D pl2DRange = rangeWithIntersectionCorrectorCreator.
            Correct(
            hangingReg,
            hangingPL,
            hamgingReinf.PolyLine,
            hamgingReinf.SecondPoint, hangingParam.LongReinfEndType, hangingParam.Geometry == LiftingAnchorType.StraightAnchorSingleBar ? LongReinfEndType.None : hangingParam.LongReinfEndType, getPl2DRange
            );

        // Lay out bars along the range
        foreach (Hanging bar in resultReinfs.OfType<Hanging>())
        {
            // Every bar gets the same range, transform and height ratios. Entries that are not
            // Hanging are skipped by OfType.
            ReinforcementHelper.ProcessReinforcementLayout(
                hangingParam.MemberPart2D as MemberPart2D, bar, bar.PolyLine, model2DTransform,
                heightRatios, 0d, 0d, pl2DRange);
        }
    }

    /// <summary>
    /// Mirrors the 2D builder, but passes an extra 0 to the corrector and gets a 3D range. It
    /// applies the given transform to that range before the bars are laid out, and uses no height
    /// ratios.
    /// </summary>
    private static void BuildHangingLine3D(IDRModel3D model, IHangingParam hangingParam,
        IList<IReinforcement3D> resultReinfs, IPolygon2D polygon, Matrix44 model3DTransform)
    {
        // Define polyline of hanging centre line
        IPolyLine3D hangingPL = GetHangingPolyLine(model, hangingParam, polygon);
        if (hangingPL == null)
        {
            return;
        }

        // Look for intersection
        IRegion2D hangingReg = model.Geometry.GetRegion(hangingParam.MemberPart2D.Kind);
        var hamgingReinf = resultReinfs.FirstOrDefault() as Hanging3D;
        var getPl2DRange = intersectionGetter.GetInsideIntersection(model, hamgingReinf.Kind);
        IPolyLine3D pl2DRange = rangeWithIntersectionCorrectorCreator.
            Correct(
            hangingReg,
            hangingPL,
            hamgingReinf.Line, hamgingReinf.SecondPoint, hangingParam.LongReinfEndType, hangingParam.Geometry == LiftingAnchorType.StraightAnchorSingleBar ? LongReinfEndType.None : hangingParam.LongReinfEndType, 0,
            getPl2DRange
            );

        model3DTransform.Transform(pl2DRange);

        // Lay out bars along the range
        foreach (Hanging3D bar in resultReinfs.OfType<Hanging3D>())
        {
            Reinforcement3DHelper.ProcessReinforcementLayout(
                bar, bar.Line, 0, 0, pl2DRange);
        }
    }

    /// <summary>
    /// Builds one 2D link toward the anchor end. Its start points come from the result bars, and
    /// its last point comes from the anchor geometry.
    /// </summary>
    private static void AddHangingSupports2D(IScriptExecutionContext anchorContext,
        IList<IReinforcement2D> resultReinfs,
        IHangingParam hangingParam, IDRModel2D model, IPolygon2D polygon, Vector direction
        )
    {
        Point2DLink anchorLink = (model.Factory as IDRModelFactory2D).CreateReinforcement2DLink3(anchorContext) as Point2DLink;
        anchorLink.DiameterPattern = hangingParam.BarDiameter;

        // The direction is scaled by minus the anchor length, so the offset points lie
        // AnchorLength against it. For example, direction (0,1) with length 0.3 becomes (0,-0.3).
        direction = Vector.Multiply(direction, -hangingParam.AnchorLength);
        Point2D endPoint;
        Point2D midPoint;

        // Determine start and end points of the link.
        if (resultReinfs.Count == 1)
        {
            var midPointBar1 = resultReinfs.OfType<Hanging>().
                FirstOrDefault().PolyLine.GetSegments().Last().GetStartPoint2D();
            midPoint = new Point2D();
            midPoint.SetCoordinates(new Point(midPointBar1.X, midPointBar1.Y));

            anchorLink.GetPoints().Add(midPoint);
        }
        // Create V shape
        else if (resultReinfs.Count == 2)
        {
            var midPointBar1 = resultReinfs.OfType<Hanging>().
                FirstOrDefault().PolyLine.GetSegments().Last().GetStartPoint2D();
            midPoint = new Point2D();
            midPoint.SetCoordinates(new Point(midPointBar1.X, midPointBar1.Y));

            var midPointBar2 = resultReinfs.OfType<Hanging>().
                LastOrDefault().PolyLine.StartPoint;
            Point2D midPoint2 = new Point2D();
            midPoint2.SetCoordinates(new Point(midPointBar2.X, midPointBar2.Y));
            anchorLink.GetPoints().Add(midPoint);
            anchorLink.GetPoints().Add(midPoint2);
        }

        // The end point starts with default coordinates, and the switch below sets the link's last
        // point.
        endPoint = new Point2D();
        anchorLink.SetPoints(endPoint);

        // A straight single bar uses the polygon's last vertex with no offset. Straight-leg
        // geometries (straight and angle) use Mean of vertices 1 and 2, and L-shaped legs use
        // vertices 2 and 3, each with factor 0.5 and shifted by the scaled direction. Any other
        // geometry leaves the last point unset here.
        switch (hangingParam.Geometry)
        {
            case LiftingAnchorType.StraightAnchorSingleBar:
                var point1 = polygon.LastOrDefault();
                anchorLink.GetLastPoint().SetCoordinates(new Point(point1.X, point1.Y));
                break;
            case LiftingAnchorType.StraightAnchorStraightLegs:
                var point1IV = polygon[1];
                var point2IV = polygon[2];
                var middlePointLegs = Mean(point1IV, point2IV, 0.5);
                middlePointLegs = Vector.Add(direction, middlePointLegs);
                anchorLink.GetLastPoint().SetCoordinates(new Point(middlePointLegs.X, middlePointLegs.Y));
                break;
            case LiftingAnchorType.StraightAnchorLShapedLegs:
                var point1IIS = polygon[2];
                var point2IIS = polygon[3];
                var middlePointLegsH = Mean(point1IIS, point2IIS, 0.5);
                middlePointLegsH = Vector.Add(direction, middlePointLegsH);
                anchorLink.GetLastPoint().SetCoordinates(new Point(middlePointLegsH.X, middlePointLegsH.Y));
                break;
            case LiftingAnchorType.AngleAnchorStraightLegs:
                var point1III = polygon[1];
                var point2III = polygon[2];
                var middlePointLegsIII = Mean(point1III, point2III, 0.5);
                middlePointLegsIII = Vector.Add(direction, middlePointLegsIII);
                anchorLink.GetLastPoint().SetCoordinates(new Point(middlePointLegsIII.X, middlePointLegsIII.Y));
                break;
            case LiftingAnchorType.AngleAnchorLShapedLegs:
                var point1IIa = polygon[2];
                var point2IIa = polygon[3];
                var middlePointLegsIIA = Mean(point1IIa, point2IIa, 0.5);
                middlePointLegsIIA = Vector.Add(direction, middlePointLegsIIA);
                anchorLink.GetLastPoint().SetCoordinates(new Point(middlePointLegsIIA.X, middlePointLegsIIA.Y));
                break;
            default:
                break;
        }
        // With dowel anchorage, a support is created inside a model group. It is anchored at the
        // link's last point, takes the support mark and bar diameter from the parameters, and is
        // flagged as lying on a link point.
        if (hangingParam.IsDowelAnchorage)
        {
            var modelGrp = (model.Factory as IDRModelFactory2D).DoModelMethodIfIs<Model2DGroup>(anchorContext, null);
            var support =
              (model.Factory as IDRModelFactory2D).DoModelMethodIfIs<Support>(anchorContext, modelGrp);
            (support as PointSupport2D).AnchorPoint = anchorLink.GetLastPoint();
            (support as PointSupport2D).SupportMarkAssignment = hangingParam.SupportMarkAssignment;
            (support as PointSupport2D).DiameterPattern = hangingParam.BarDiameter;
            support.IsOnLinkPoint = true;
        }
    }

    /// <summary>
    /// The 3D link is built from the transformed centre line rather than from the result bars. If
    /// the centre line is null, the method returns after the link has already been created and
    /// given its diameter.
    /// </summary>
    private static void AddHangingSupports3D(IScriptExecutionContext anchorContext,
        IList<IReinforcement3D> resultReinfs,
        IHangingParam hangingParam, IDRModel3D model, IPolygon2D polygon, Vector direction, IMatrix44 transform,
        double sectionHeight
        )
    {
        Point3DLink anchorLink = (model.DRModelFactory as IDRModelFactory3D).CreateReinforcement3DLink(anchorContext) as Point3DLink;
        anchorLink.DiameterPattern = hangingParam.BarDiameter;
        IPolyLine3D hangingPL = GetHangingPolyLine(model, hangingParam, polygon);
        if (hangingPL == null)
        {
            return;
        }
        // The centre line is transformed before its points are copied, so the link points are in
        // transformed coordinates.
        hangingPL.Transform(transform);
        Point3DSolver point3DSolver = new Point3DSolver();
        anchorLink.Solver = point3DSolver;

        // Only a straight single bar sets link points: the end point from the last segment's end,
        // plus one added point from the first segment's start.
        if (hangingParam.Geometry == LiftingAnchorType.StraightAnchorSingleBar)
        {
            anchorLink.GetEndPoint().SetPoint(hangingPL.Segments.Last().EndPoint);
            var listPoint = anchorLink.GetPoints();
            var point = new Point3DSolver();
            point.SetPoint(hangingPL.Segments.First().StartPoint);
            listPoint.Add(point);
        }

        // The support's anchor point is built from only the X and Y of the link end point, while
        // its Y property holds the end point itself. The support is marked computed at both ends
        // and as lying on a link point.
        if (hangingParam.IsDowelAnchorage)
        {
            var modelGrp = (model.DRModelFactory as IDRModelFactory3D).DoModelMethodIfIs<Model3DGroup>(anchorContext, null);
            var support = (model.DRModelFactory as IDRModelFactory3D).DoModelMethodIfIs<Support>(anchorContext, modelGrp);
            (support as PointSupport3D).AnchorPoint = motScriptObjectFactory.CreatePoint3D(anchorLink.GetEndPoint().GetX(), anchorLink.GetEndPoint().GetY());
            (support as PointSupport3D).Y = anchorLink.GetEndPoint();
            (support as PointSupport3D).SupportMarkAssignment = hangingParam.SupportMarkAssignment;
            (support as PointSupport3D).DiameterPattern = hangingParam.BarDiameter;
            (support as PointSupport3D).IsComputed = true;
            support.StartPointIsComputed = true;
            support.IsOnLinkPoint = true;
            support.EndPointIsComputed = true;
        }
    }
}
