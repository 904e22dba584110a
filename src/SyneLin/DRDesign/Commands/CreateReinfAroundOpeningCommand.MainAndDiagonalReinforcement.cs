/*
 * Builds straight bars along the edges of an opening and across its corners, for both 2D and 3D
 * models. Each method computes a two-point path offset from the opening by the opening cover plus
 * half the bar diameter plus a per-bar padding, writes that path into the caller's shared segment,
 * and passes both to a helper that creates the reinforcement. The bars returned are tagged Main or
 * Diagonal and collected into a list. The caller's counter is pre-incremented before every helper
 * call, so bar numbering continues across calls and methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.Geometry2D;
using System.Windows;
using CI.Geometry3D;
using CI.Math;
using CI.Material;
using CI.StructuralElements;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignDRModel2DClearSript;
using Singletons;

namespace SyneLin.DRDesign.Commands
{

    /// <summary>Create reinforcement around opening.</summary>
    public sealed partial class CreateReinfAroundOpeningCommand : DRDesignCommandBase
    {
        /// <summary>
        /// Makes barsCount bars parallel to the edge, each extended by anchorageLength past both
        /// edge ends. Example: edge (0,0) to (1,0), cover 0.03, diameter 0.012, padding 0.05,
        /// anchorage 0.4; bar i=1 is offset 0.03+0.006+0.05=0.086, giving the path (-0.4,0.086) to
        /// (1.4,0.086).
        /// </summary>
        private static List<Reinforcement2D> CreateMainReinforcement2D(IScriptExecutionContext sec,
            IDRModel2D model,
            Model2DGroup group,
            IList<IRegion2D> hostRegions,
            DRMaterialReinforcement reinfMaterial,
            SegmentBase<Point> segment,
            Point edgeStartPt,
            Point edgeEndPt,
            double reinfBarDiam,
            double reinfPadding,
            double anchorageLength,
            double openingCover,
            double memberThickness,
            double barCover,
            double anchorageFactor,
            int barsCount,
            string reinfPrefix,
            string reinfGroup,
            bool horizontalBar,
            ref int reinfCounter)
        {
            var vector1 = Point.Subtract(edgeEndPt, edgeStartPt);
            vector1.Normalize();
            // Left-hand normal (-y, x) of the edge direction; which side of the edge the bars land
            // on depends on the order of edgeStartPt and edgeEndPt.
            var vector4 = new Vector(-vector1.Y, vector1.X);
            vector4.Normalize();

            var retval = new List<Reinforcement2D>();

            // The mandrel diameter depends only on the bar diameter, so it is computed once and
            // used for every bar.
            var mandrelDiameter = ReinforcementHelper.GetMandrelDiameter(model.Setup, reinfBarDiam, false);
            for (int i = 0; i < barsCount; i++)
            {
                var pt1Start =
                    Point.Subtract(
                        Point.Add(edgeStartPt,
                            Vector.Multiply(vector4, openingCover + reinfBarDiam/2.0 + i*reinfPadding)),
                        Vector.Multiply(vector1, anchorageLength));

                var pt1End =
                    Point.Add(
                        Point.Add(edgeEndPt,
                            Vector.Multiply(vector4, openingCover + reinfBarDiam/2.0 + i*reinfPadding)),
                        Vector.Multiply(vector1, anchorageLength));

                var ptsPath = new List<Point>();
                ptsPath.Add(pt1Start);
                ptsPath.Add(pt1End);

                // The same segment instance is overwritten for each bar before the helper call, so
                // its points always match the path being built.
                segment.SetPoints(pt1Start, pt1End);
                // The pre-increment gives the first bar counter+1, and the counter advances even
                // when the helper returns null; being ref, the caller sees the final value.
                var reinfs2D = ReinforcementHelper.CreateReinforcementsCore(sec, model, group, hostRegions, reinfMaterial,
                    ptsPath,
                    reinfBarDiam, barCover, mandrelDiameter, anchorageFactor, ++reinfCounter,
                    reinfPrefix, string.Empty, reinfGroup, horizontalBar, segment,
                    GetReinforcementType, null, null);
                // A null result drops only this bar; the loop goes on with the next offset.
                if (reinfs2D == null)
                    continue;

                // Only Reinforcement2D items are kept and tagged; other objects in the result are
                // ignored.
                foreach (var reinfs2Di in reinfs2D.OfType<Reinforcement2D>())
                {
                    reinfs2Di.SetTagObject(ReinfBarInCageType.Main);

                    retval.Add(reinfs2Di);
                }
            }

            return retval;
        }

        /// <summary>
        /// 3D counterpart of the main bars: the same plan path is built, then one bar set is made
        /// at each height returned for the hosting member, using the dictionary keys as z
        /// coordinates.
        /// </summary>
        private static List<Reinforcement3D> CreateMainReinforcement3D(IScriptExecutionContext sec,
            IDRModel3D model,
            Model3DGroup group,
            IList<IRegion2D> hostRegions,
            DRMaterialReinforcement reinfMaterial,
            SegmentBase<IPoint3D> segment,
            Point edgeStartPt,
            Point edgeEndPt,
            double reinfBarDiam,
            double reinfPadding,
            double anchorageLength,
            double hostDepth,
            double defaultHostDepth,
            double openingCover,
            double barCover,
            double anchorageFactor,
            int barsCount,
            string reinfPrefix,
            string reinfGroup,
            bool horizontalBar,
            IMatrix44 trans,
            ref int reinfCounter)
        {
            var vector1 = Point.Subtract(edgeEndPt, edgeStartPt);
            vector1.Normalize();
            var vector4 = new Vector(-vector1.Y, vector1.X);
            vector4.Normalize();

            var retval = new List<Reinforcement3D>();

            var mandrelDiameter = Reinforcement3DHelper.GetMandrelDiameter(model.Setup, reinfBarDiam, false);
            for (int i = 0; i < barsCount; i++)
            {
                var pt1Start =
                    Point.Subtract(
                        Point.Add(edgeStartPt,
                            Vector.Multiply(vector4, openingCover + reinfBarDiam/2.0 + i*reinfPadding)),
                        Vector.Multiply(vector1, anchorageLength));

                var pt1End =
                    Point.Add(
                        Point.Add(edgeEndPt,
                            Vector.Multiply(vector4, openingCover + reinfBarDiam/2.0 + i*reinfPadding)),
                        Vector.Multiply(vector1, anchorageLength));

                var ptsPath = new List<Point>();
                ptsPath.Add(pt1Start);
                ptsPath.Add(pt1End);

                var pointsPath = new Polygon2D(ptsPath);
                // A host depth whose absolute value is under 0.001 is treated as missing; for
                // example 0.0005 is replaced by defaultHostDepth.
                var depth = !(Math.Abs(hostDepth) < 0.001) ? hostDepth : defaultHostDepth;

                double bestDistance;
                // Returns the heights at which the path can be hosted, taking bar cover, diameter
                // and depth into account.
                var dicColor = Member3DHelper.GetPointsForHostingColor(model, pointsPath, barCover, reinfBarDiam,
                    depth, out bestDistance, double.NaN);

                IList<IReinforcement3D> allReinfs = new List<IReinforcement3D>();

                foreach (var color in dicColor)
                {
                    var z = color.Key;
                    // The segment ends are the first and last path points lifted to the current
                    // height z.
                    var ptTop = new Point3D(pointsPath.FirstOrDefault(), default(Projection2D), z);
                    var ptBottom = new Point3D(pointsPath.LastOrDefault(), default(Projection2D), z);

                    segment.SetPoints(ptTop, ptBottom);

                    // The counter is incremented once per height, so a bar placed at two heights
                    // uses two numbers.
                    allReinfs.AddRange(Reinforcement3DHelper.BuildReinforcements(sec, model, group, hostRegions,
                        reinfMaterial,
                        ptsPath, z, reinfBarDiam, barCover, mandrelDiameter, anchorageFactor, ++reinfCounter,
                        reinfPrefix, string.Empty, reinfGroup, horizontalBar, trans, segment,
                        GetReinforcementType, null, null));
                }

                if (allReinfs != null)
                {
                    foreach (var reinfs3Di in allReinfs.OfType<Reinforcement3D>())
                    {
                        reinfs3Di.SetTagObject(ReinfBarInCageType.Main);

                        retval.Add(reinfs3Di);
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Places barsCount bars across one corner of the opening boundary, perpendicular to the
        /// corner's bisector and centred on it. Returns null rather than an empty list when the
        /// corner index is out of range or the corner lies outside every member.
        /// </summary>
        private static List<Reinforcement2D> CreateDiagonalReinforcement2D(IScriptExecutionContext sec,
            IDRModel2D model,
            Model2DGroup group,
            IList<IRegion2D> hostRegions,
            DRMaterialReinforcement reinfMaterial,
            SegmentBase<Point> segment,
            IList<Point> boundaries,
            int actualBoundaryPointIndex,
            double reinfBarDiam,
            double reinfPadding,
            double anchorageLength,
            double openingCover,
            double memberThickness,
            double barCover,
            double anchorageFactor,
            int barsCount,
            string reinfPrefix,
            string reinfGroup,
            bool horizontalBar,
            ref int reinfCounter)
        {
            #region check limit case when opening is neer hosting member's edge

            if (actualBoundaryPointIndex >= boundaries.Count)
                return null;

            var ptBase = boundaries[actualBoundaryPointIndex];
            // Neighbours wrap around the list: with 4 points and index 0, ptNextPt is
            // boundaries[3] and ptPrevPt is boundaries[1].
            var ptNextPt = actualBoundaryPointIndex == 0 ? boundaries[boundaries.Count - 1] : boundaries[actualBoundaryPointIndex - 1];
            var ptPrevPt = actualBoundaryPointIndex + 1 == boundaries.Count ? boundaries[0] : boundaries[actualBoundaryPointIndex + 1];

            var vectorNextPt = Point.Subtract(ptNextPt, ptBase);
            vectorNextPt.Normalize();

            var vectorPrevPt = Point.Subtract(ptPrevPt, ptBase);
            vectorPrevPt.Normalize();

            // The sum of the two unit vectors toward the neighbours is the bisector of the corner
            // angle; for a corner at (0,0) with neighbours (1,0) and (0,1) it is (0.707,0.707).
            var angleVectors = Vector.Add(vectorNextPt, vectorPrevPt);
            angleVectors.Normalize();

            // Probes a point 0.001 past the corner, opposite the bisector; in the example it is
            // about (-0.0007,-0.0007).
            var angleVectorPoint = Point.Subtract(ptBase, Vector.Multiply(angleVectors, 0.001));

            // If no member contains the probe point, the corner touches the host's outline and no
            // diagonal bars are created.
            if (Member2DHelper.GetMemberWhereIsPoint(model, angleVectorPoint) == null)
                return null;

            #endregion

            var retval = new List<Reinforcement2D>();

            var mandrelDiameter = ReinforcementHelper.GetMandrelDiameter(model.Setup, reinfBarDiam, false);
            var angleVectorsOrthogonal = new Vector(-angleVectors.Y, angleVectors.X);
            angleVectorsOrthogonal.Normalize();
            for (int i = 0; i < barsCount; i++)
            {
                // Each bar's centre lies on the bisector, opposite its direction, at cover + d/2 +
                // i*padding from the corner, and half the anchorage length lies on each side, so
                // the whole bar is anchorageLength long. With offset 0.036 and anchorage 0.8 in
                // the example, the centre is about (-0.0255,-0.0255) and the ends lie 0.4 away
                // along (-0.707,0.707).
                var ptStart =
                    Point.Add(Point.Subtract(ptBase,
                            Vector.Multiply(angleVectors, openingCover + reinfBarDiam/2.0 + i*reinfPadding)),
                        Vector.Divide(Vector.Multiply(angleVectorsOrthogonal, anchorageLength), 2.0));

                var ptEnd =
                    Point.Subtract(Point.Subtract(ptBase,
                            Vector.Multiply(angleVectors, openingCover + reinfBarDiam/2.0 + i*reinfPadding)),
                        Vector.Divide(Vector.Multiply(angleVectorsOrthogonal, anchorageLength), 2.0));

                var ptsPath = new List<Point>();
                ptsPath.Add(ptStart);
                ptsPath.Add(ptEnd);

                segment.SetPoints(ptStart, ptEnd);
                var reinfs2D = ReinforcementHelper.CreateReinforcementsCore(sec, model, group, hostRegions, reinfMaterial,
                    ptsPath,
                    reinfBarDiam, barCover, mandrelDiameter, anchorageFactor, ++reinfCounter,
                    reinfPrefix, string.Empty, reinfGroup, horizontalBar, segment,
                    GetReinforcementType, null, null);
                if (reinfs2D == null)
                    continue;

                foreach (var reinfs2Di in reinfs2D.OfType<Reinforcement2D>())
                {
                    // The Diagonal tag sets these bars apart from the Main bars built along the
                    // edges.
                    reinfs2Di.SetTagObject(ReinfBarInCageType.Diagonal);

                    retval.Add(reinfs2Di);
                }
            }

            return retval;
        }
    }
}
