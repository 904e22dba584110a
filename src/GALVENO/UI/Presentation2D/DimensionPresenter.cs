/*
 * Draws dimension lines for four kinds of two-part composite beam sections, with one overload of
 * PresentCompositeRegionsDim per section type. Each overload rotates both parts by LcsRotation and
 * takes the union of their bounding boxes. It then fills a horizontal scene and a vertical scene,
 * both on the "Dimension lines" layer. A region with zero width or height, or DimLineType
 * BaseDimLine, goes to PresentBaseDimLine. BoundDimLineInclCG goes to
 * PresentBoundDimLinesInclLeftBottomCG. Any other type collects feature coordinates from the
 * section's own dimensions into chained and multi-level dimensions. Both scenes are inserted into
 * sceneCss only after the chosen branch has filled them.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.METCE;
using GALVENO.BasicTypes;
using GALVENO.Conventions;
using CI.ServicesPresentTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Interop;
using System.Windows.Media.Media3D;
using System.Windows;
using GALVENO.UI.Presentation3D;
using CI.CrossSection;
using GALVENO.Common.CStructClasses;
using GALVENO.Conventions.AISC;
using GALVENO.Conventions.AS4100;
using CI.Common;
using CI.Math;
using System.CodeDom;
using CI.SceneDrw2D;
using static CI.SceneDrw2D.Scene2D;
using GALVENO.UI.Presentation2D.CrossSection;


namespace GALVENO.UI.Presentation2D
{
    public partial class DimensionPresenter
    {
        /// <summary>
        /// Dimensions a CompositeBeamBox1 section. The detailed branch takes x values as given in
        /// the local frame, symmetric about x = 0, and takes y values as heights measured from the
        /// top bound.
        /// </summary>
        private static void PresentCompositeRegionsDim(
            CompositeBeamBox1       regions,
            object                  comp,
            Scene2D                 sceneCss,
            DimensionPresenterSetup dimensionPresenterSetup){
            // Both parts are transformed by the same LcsRotation before measuring. This keeps the
            // bounds in the same orientation as the drawn section, so dimension points line up
            // with the outline.
            IRegion2D regionL = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
            IRegion2D regionR = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);
            Rect      rectL   = regionL.Outline.Bounds;
            Rect      rectR   = regionR.Outline.Bounds;
            // In a WPF Rect, Top is the smaller Y and Bottom the larger, so Max of Bottom and Min
            // of Top give the union's vertical extent. For example, a left part spanning Y 0..200
            // and a right part spanning -50..100 give boundTop -50 and boundBottom 200.
            double boundBottom = Math.Max(rectL.Bottom,  rectR.Bottom);
            double boundTop    = Math.Min(rectL.Top,     rectR.Top);
            double boundLeft   = Math.Min(rectL.Left,    rectR.Left);
            double boundRight  = Math.Max(rectL.Right,   rectR.Right);
            // foundWidth is the larger of the two stacked heights and the right part's width. For
            // example, heights 200 and 100 with a right width of 250 give max(300, 250) = 300. The
            // same value is passed to every dimension helper call below.
            double foundWidth  = Math.Max(rectL.Height + rectR.Height, rectR.Width);
            // Horizontal and vertical dimensions go to separate scenes so each can be inserted
            // into sceneCss as its own block at the end.
            Scene2D scene2DHor = new Scene2D() { LayerName = "Dimension lines" };
            Scene2D scene2DVer = new Scene2D() { LayerName = "Dimension lines" };

            // A zero-size bounding box on either part makes the detailed dimensioning meaningless,
            // so it falls back to the base dimension line even when another DimLineType was
            // requested.
            if (rectL.Width.IsZero() ||
                rectL.Height.IsZero() ||
                rectR.Width.IsZero() ||
                rectR.Height.IsZero() ||
                dimensionPresenterSetup.DimLineType == CssDimLineType.BaseDimLine) {
                // Basic dimension line: given settings are fine
                PresentBaseDimLine(
                    regions, 
                    comp, 
                    dimensionPresenterSetup, 
                    scene2DHor, 
                    scene2DVer, 
                    foundWidth);

            } else if (dimensionPresenterSetup.DimLineType == CssDimLineType.BoundDimLineInclCG) {
                // DimLineType is BoundDimLineInclCG
                PresentBoundDimLinesInclLeftBottomCG(
                    regions,
                    comp,
                    dimensionPresenterSetup,
                    scene2DHor,
                    scene2DVer,
                    foundWidth);
            } else {
                // Necessary that the span is sufficient to present all features of the beam section.

                List<double> listXVal = new List<double> {
                    - regions.Bw / 2,
                    + regions.Bw / 2,         
                };

                // The list stays symmetric, so checking only the positive half-width against it is
                // enough to decide whether both signs are new. For example, with Bw = 200 and Bc =
                // 200, +100 is already present and neither ±100 is added again.
                if (!listXVal.Any(x => x.IsEqual(regions.Bc / 2, 1e-6))) {
                    listXVal.Add(- regions.Bc / 2);
                    listXVal.Add(+ regions.Bc / 2);
                }

                if (!listXVal.Any(x => x.IsEqual(regions.Bw2 / 2, 1e-6))) {
                    listXVal.Add(- regions.Bw2 / 2);
                    listXVal.Add(+ regions.Bw2 / 2);
                }

                if (!listXVal.Any(x => x.IsEqual(regions.Bw3 / 2, 1e-6))) {
                    listXVal.Add(- regions.Bw3 / 2);
                    listXVal.Add(+ regions.Bw3 / 2);
                }

                // Heights start at 0 and H and are measured from the top of the section. They are
                // shifted by boundTop only when turned into points, so every tolerance check here
                // works in the section's own units.
                List<double> listYVal = new List<double> {
                    0,
                    regions.H,
                };

                // Each candidate height is added only when no existing value lies within 1e-6 of
                // it. Coinciding levels therefore produce one tick rather than a zero-length
                // dimension segment.
                if (!listYVal.Any(y => y.IsEqual(regions.H2, 1e-6))) {
                    listYVal.Add(regions.H2);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.Hf, 1e-6))) {
                    listYVal.Add(regions.Hf);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.Hf + regions.O, 1e-6))) {
                    listYVal.Add(regions.Hf + regions.O);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.Hf + regions.O - regions.Htf2, 1e-6))) {
                    listYVal.Add(regions.Hf + regions.O - regions.Htf2);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.H2 + regions.Htf, 1e-6))) {
                    listYVal.Add(regions.H2 + regions.Htf);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.H2 + regions.Htf + regions.Hf2, 1e-6))) {
                    listYVal.Add(regions.H2 + regions.Htf + regions.Hf2);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.H2 + regions.Htf + regions.Hf2 + regions.C2, 1e-6))) {
                    listYVal.Add(regions.H2 + regions.Htf + regions.Hf2 + regions.C2);
                }

                // The first row holds every feature x position and the second row holds the
                // overall left-to-right extent. Both rows sit on boundTop, so the multi-level
                // dimension runs along the top of the section.
                var dimPoints0 = new Point[2][];
                dimPoints0[0] = new Point[listXVal.Count];
                int count = 0;
                // Sorting ascending makes dimPoints0[0][0] the leftmost feature point, which is
                // then passed as the reference point of the multi-level dimension.
                foreach (var val in listXVal.OrderBy(x => x)) { dimPoints0[0][count++] = new Point(val, boundTop); }
                dimPoints0[1] = new Point[] {
                    new Point(boundLeft, boundTop),
                    new Point(boundRight, boundTop),
                };
                // Angle 0 lays the multi-level dimension horizontally, and its output goes into
                // the horizontal scene.
                DimensionPresenterHelpers.AddDimMultiLevel(dimPoints0, dimPoints0[0][0], 0, scene2DHor, 
                    dimensionPresenterSetup, comp, foundWidth, null, true);
                var dimPoints1 = new Point[2][];
                dimPoints1[0] = new Point[listYVal.Count];
                count = 0;
                // Heights are shifted by boundTop into scene coordinates and ordered from largest
                // to smallest y. All points lie on boundLeft, so the chain runs down the left
                // side.
                foreach (var val in listYVal.OrderByDescending(y => y)) { dimPoints1[0][count++] = new Point(boundLeft, val + boundTop); }
                dimPoints1[1] = new Point[] {
                    new Point(boundLeft, boundBottom),
                    new Point(boundLeft, boundTop),
                };
                // Angle 270 lays this multi-level dimension vertically. Its second row again spans
                // the whole section from boundBottom to boundTop.
                DimensionPresenterHelpers.AddDimMultiLevel(dimPoints1, dimPoints1[0][0], 270, scene2DVer, 
                    dimensionPresenterSetup, comp, foundWidth, null, true);
                // This chain goes from the top bound through y = 0 to the bottom bound, giving the
                // position of the local origin relative to both vertical edges.
                DimensionPresenterHelpers.AddDimVert(new Point[] {
                    new Point(0, boundTop),
                    new Point(0, 0),
                    new Point(0, boundBottom),
                }, false, scene2DVer, dimensionPresenterSetup, DimCollectionType.Chain, comp, foundWidth);
            }


            
            // The sub-scenes are complete only after whichever branch ran, so the block inserts
            // come last, horizontal first and then vertical.
            sceneCss.AddBlockInsert(scene2DHor, 1, 0, new Point(), "", null, "");
            sceneCss.AddBlockInsert(scene2DVer, 1, 0, new Point(), "", null, "");
        }


        /// <summary>
        /// Dimensions a CompositeBeamIgenT section. Unlike the box overload, its x values are
        /// offsets from x0, the centre of Btf in scene coordinates, because L and R can make the
        /// section asymmetric.
        /// </summary>
        private static void PresentCompositeRegionsDim(
            CompositeBeamIgenT      regions,
            object                  comp,
            Scene2D                 sceneCss,
            DimensionPresenterSetup dimensionPresenterSetup) {
            IRegion2D regionL = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
            IRegion2D regionR = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);
            Rect      rectL   = regionL.Outline.Bounds;
            Rect      rectR   = regionR.Outline.Bounds;
            double boundBottom = Math.Max(rectL.Bottom, rectR.Bottom);
            double boundTop    = Math.Min(rectL.Top, rectR.Top);
            double boundLeft   = Math.Min(rectL.Left, rectR.Left);
            double boundRight  = Math.Max(rectL.Right, rectR.Right);
            // foundWidth is derived here as in the other overloads: the larger of the summed part
            // heights and the right part's width.
            double foundWidth  = Math.Max(rectL.Height + rectR.Height, rectR.Width);
            Scene2D scene2DHor = new Scene2D() { LayerName = "Dimension lines" };
            Scene2D scene2DVer = new Scene2D() { LayerName = "Dimension lines" };

            // The same zero-size and BaseDimLine fallback applies here as in the other overloads.
            if (rectL.Width.IsZero() ||
                rectL.Height.IsZero() ||
                rectR.Width.IsZero() ||
                rectR.Height.IsZero() || 
                dimensionPresenterSetup.DimLineType == CssDimLineType.BaseDimLine) {
                // Basic dimension line: given settings are fine
                PresentBaseDimLine(
                    regions,
                    comp,
                    dimensionPresenterSetup,
                    scene2DHor,
                    scene2DVer,
                    foundWidth);

            } else if (dimensionPresenterSetup.DimLineType == CssDimLineType.BoundDimLineInclCG) {
                // DimLineType is BoundDimLineInclCG
                PresentBoundDimLinesInclLeftBottomCG(
                    regions,
                    comp,
                    dimensionPresenterSetup,
                    scene2DHor,
                    scene2DVer,
                    foundWidth);
            } else {
                // Necessary that the span is sufficient to present all features of the beam section.

                List<double> listXVal = new List<double> {
                    - regions.Btf / 2 - regions.L,
                      regions.Btf / 2 + regions.R,
                };

                // Flange and web half-widths are added on each side only when not already present
                // within 1e-6.
                if (!listXVal.Any(x => x.IsEqual(- regions.Btf / 2, 1e-6))) {
                    // Each sign is checked separately because the outer values -Btf/2 - L and
                    // Btf/2 + R are not symmetric. When L is zero, -Btf/2 already equals the first
                    // entry and is skipped, while +Btf/2 may still be added.
                    listXVal.Add(- regions.Btf / 2);
                }
                if (!listXVal.Any(x => x.IsEqual(regions.Btf / 2, 1e-6))) {
                    listXVal.Add(+ regions.Btf / 2);
                }

                if (!listXVal.Any(x => x.IsEqual(- regions.Bbf / 2, 1e-6))) {
                    listXVal.Add(- regions.Bbf / 2);
                }
                if (!listXVal.Any(x => x.IsEqual(regions.Bbf / 2, 1e-6))) {
                    listXVal.Add(+ regions.Bbf / 2);
                }

                if (!listXVal.Any(x => x.IsEqual(- regions.Bw / 2, 1e-6))) {
                    listXVal.Add(- regions.Bw / 2);
                }
                if (!listXVal.Any(x => x.IsEqual(regions.Bw / 2, 1e-6))) {
                    listXVal.Add(+ regions.Bw / 2);
                }


                // The heights here mix levels built downward from H2, such as H2 - Htf, with
                // levels built upward from Hbf. All of them share the 1e-6 duplicate check.
                List<double> listYVal = new List<double> {
                    0,
                    regions.H,
                };

                if (!listYVal.Any(y => y.IsEqual(regions.H2, 1e-6))) {
                    listYVal.Add(regions.H2);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.H2 + regions.Hn, 1e-6))) {
                    listYVal.Add(regions.H2 + regions.Hn);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.Hbf, 1e-6))) {
                    listYVal.Add(regions.Hbf);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.Hbf + regions.Hbfh, 1e-6))) {
                    listYVal.Add(regions.Hbf + regions.Hbfh);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.H2 - regions.Htf, 1e-6))) {
                    listYVal.Add(regions.H2 - regions.Htf);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.H2 - regions.Htf - regions.Htfh, 1e-6))) {
                    listYVal.Add(regions.H2 - regions.Htf - regions.Htfh);
                }

                // Horizontal dim
                double x0 = boundLeft + regions.L + regions.Btf / 2;
                var dimPoints0 = new Point[2][];
                dimPoints0[0] = new Point[listXVal.Count];
                int count = 0;
                // Shifting by x0 = boundLeft + L + Btf/2 puts the smallest value, -Btf/2 - L,
                // exactly on boundLeft. For example, boundLeft -150, L 50 and Btf 200 give x0 0,
                // and the first point is -100 - 50 + 0 = -150.
                foreach (var val in listXVal.OrderBy(x => x)) { dimPoints0[0][count++] = new Point(val + x0, boundTop); }
                dimPoints0[1] = new Point[] {
                    new Point(boundLeft, boundTop),
                    new Point(boundRight, boundTop),
                };
                // The first sorted point, which is boundLeft, is the reference point, and the
                // second row adds the overall width on the same top line.
                DimensionPresenterHelpers.AddDimMultiLevel(dimPoints0, dimPoints0[0][0], 0, scene2DHor,
                    dimensionPresenterSetup, comp, foundWidth, null, true);
                // second dim - all points
                DimensionPresenterHelpers.AddDimH(new Point[] {
                    new Point(- regions.Bn / 2 + x0, regions.H2 + regions.Hn + boundTop),
                    new Point(  regions.Bn / 2 + x0, regions.H2 + regions.Hn + boundTop)},
                    false, scene2DHor, dimensionPresenterSetup, DimCollectionType.Chain, comp, foundWidth);
                // x0 is where the Btf centre sits. When it is zero within 1e-6, the local origin
                // coincides with that centre, and this chain from boundLeft through x = 0 to
                // boundRight is drawn only when they differ. Its points use y = 0 directly rather
                // than an offset from boundTop.
                if (!x0.IsZero(1e-6)) {
                    DimensionPresenterHelpers.AddDimH(new Point[] {
                    new Point(boundLeft, 0),
                    new Point(0, 0),
                    new Point(boundRight, 0)},
                    false, scene2DHor, dimensionPresenterSetup, DimCollectionType.Chain, comp, foundWidth);
                }
                // Vertical dim
                var dimPoints2 = new Point[2][];
                // The vertical dimension is built the same way as in the box overload, but from
                // this section's own list of heights.
                dimPoints2[0] = new Point[listYVal.Count];
                count = 0;
                // Largest height first, each placed on boundLeft and shifted by boundTop into
                // scene coordinates.
                foreach (var val in listYVal.OrderByDescending(y => y)) { dimPoints2[0][count++] = new Point(boundLeft, val + boundTop); }
                dimPoints2[1] = new Point[] {
                    new Point(boundLeft, boundBottom),
                    new Point(boundLeft, boundTop),
                };
                // Angle 270 with the full-height second row gives the vertical multi-level
                // dimension on the left side.
                DimensionPresenterHelpers.AddDimMultiLevel(dimPoints2, dimPoints2[0][0], 270, scene2DVer,
                    dimensionPresenterSetup, comp, foundWidth, null, true);
                // A chain from the top bound through y = 0 to the bottom bound places the local
                // origin vertically.
                DimensionPresenterHelpers.AddDimVert(new Point[] {
                    new Point(0, boundTop),
                    new Point(0, 0),
                    new Point(0, boundBottom),
                }, false, scene2DVer, dimensionPresenterSetup, DimCollectionType.Chain, comp, foundWidth);
            }
            // Both scenes are inserted only once the chosen branch has filled them, horizontal
            // block first.
            sceneCss.AddBlockInsert(scene2DHor, 1, 0, new Point(), "", null, "");
            sceneCss.AddBlockInsert(scene2DVer, 1, 0, new Point(), "", null, "");
        }

        /// <summary>
        /// Dimensions a CompositeBeamPlate section. It has a single width pair ±B/2 and at most
        /// three heights.
        /// </summary>
        private static void PresentCompositeRegionsDim(
            CompositeBeamPlate      regions,
            object                  comp,
            Scene2D                 sceneCss,
            DimensionPresenterSetup dimensionPresenterSetup) {
            IRegion2D regionL = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
            IRegion2D regionR = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);
            Rect      rectL   = regionL.Outline.Bounds;
            Rect      rectR   = regionR.Outline.Bounds;
            double boundBottom = Math.Max(rectL.Bottom, rectR.Bottom);
            double boundTop    = Math.Min(rectL.Top, rectR.Top);
            double boundLeft   = Math.Min(rectL.Left, rectR.Left);
            double boundRight  = Math.Max(rectL.Right, rectR.Right);
            double foundWidth  = Math.Max(rectL.Height + rectR.Height, rectR.Width);
            Scene2D scene2DHor = new Scene2D() { LayerName = "Dimension lines" };
            Scene2D scene2DVer = new Scene2D() { LayerName = "Dimension lines" };

            if (rectL.Width.IsZero() ||
                rectL.Height.IsZero() ||
                rectR.Width.IsZero() ||
                rectR.Height.IsZero() ||
                dimensionPresenterSetup.DimLineType == CssDimLineType.BaseDimLine) {
                // Basic dimension line: given settings are fine
                PresentBaseDimLine(
                    regions,
                    comp,
                    dimensionPresenterSetup,
                    scene2DHor,
                    scene2DVer,
                    foundWidth);

            } else if (dimensionPresenterSetup.DimLineType == CssDimLineType.BoundDimLineInclCG) {
                // DimLineType is BoundDimLineInclCG
                PresentBoundDimLinesInclLeftBottomCG(
                    regions,
                    comp,
                    dimensionPresenterSetup,
                    scene2DHor,
                    scene2DVer,
                    foundWidth);
            } else {
                // Necessary that the span is sufficient to present all features of the beam section.

                List<double> listXVal = new List<double> {
                    - regions.B / 2,
                      regions.B / 2,
                };
                // With only 0 and H preset, only H + Hc can be added, and only when it differs
                // from both by more than 1e-6.
                List<double> listYVal = new List<double> {
                    0,
                    regions.H,
                };
                if (!listYVal.Any(y => y.IsEqual(regions.H + regions.Hc, 1e-6))) {
                    listYVal.Add(regions.H + regions.Hc);
                }

                // Only one row is built here, so the horizontal multi-level dimension carries just
                // the two ±B/2 points at boundTop with no separate overall-extent row.
                var dimPoints0 = new Point[1][];
                dimPoints0[0] = new Point[listXVal.Count];
                int count = 0;
                foreach (var val in listXVal.OrderBy(x => x)) { dimPoints0[0][count++] = new Point(val, boundTop); }
                // The leftmost point, -B/2, is the reference point because of the ascending sort.
                DimensionPresenterHelpers.AddDimMultiLevel(dimPoints0, dimPoints0[0][0], 0, scene2DHor,
                    dimensionPresenterSetup, comp, foundWidth, null, true);
                var dimPoints1 = new Point[2][];
                dimPoints1[0] = new Point[listYVal.Count];
                count = 0;
                // Heights are ordered from largest to smallest y and placed on boundLeft, shifted
                // by boundTop.
                foreach (var val in listYVal.OrderByDescending(y => y)) { dimPoints1[0][count++] = new Point(boundLeft, val + boundTop); }
                dimPoints1[1] = new Point[] {
                    new Point(boundLeft, boundBottom),
                    new Point(boundLeft, boundTop),
                };


                DimensionPresenterHelpers.AddDimMultiLevel(dimPoints1, dimPoints1[0][0], 270, scene2DVer,
                    dimensionPresenterSetup, comp, foundWidth, null, true);
                // The origin chain is drawn only when boundBottom differs from Hc by more than
                // 1e-6. Otherwise the vertical scene holds just the multi-level dimension.
                if (!boundBottom.IsEqual(regions.Hc, 1e-6)) {
                    DimensionPresenterHelpers.AddDimVert(new Point[] {
                        new Point(0, boundTop),
                        new Point(0, 0),
                        new Point(0, boundBottom),
                    }, false, scene2DVer, dimensionPresenterSetup, DimCollectionType.Chain, comp, foundWidth);
                }
                
            }
            // The inserts follow all branches so that each scene is inserted in its final state.
            sceneCss.AddBlockInsert(scene2DHor, 1, 0, new Point(), "", null, "");
            sceneCss.AddBlockInsert(scene2DVer, 1, 0, new Point(), "", null, "");
        }


        /// <summary>
        /// Dimensions a CompositeBeamShapeChamf section. Its x and y lists follow the IgenT
        /// overload without the Hn level. It replaces the Bn dimension with a four-point dimension
        /// at yFlg, built from Bw and Bwh.
        /// </summary>
        private static void PresentCompositeRegionsDim(
            CompositeBeamShapeChamf regions,
            object comp,
            Scene2D sceneCss,
            DimensionPresenterSetup dimensionPresenterSetup) {
            IRegion2D regionL = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
            IRegion2D regionR = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);
            Rect rectL = regionL.Outline.Bounds;
            Rect rectR = regionR.Outline.Bounds;
            double boundBottom = Math.Max(rectL.Bottom, rectR.Bottom);
            double boundTop    = Math.Min(rectL.Top, rectR.Top);
            double boundLeft   = Math.Min(rectL.Left, rectR.Left);
            double boundRight  = Math.Max(rectL.Right, rectR.Right);
            double foundWidth  = Math.Max(rectL.Height + rectR.Height, rectR.Width);
            Scene2D scene2DHor = new Scene2D() { LayerName = "Dimension lines" };
            Scene2D scene2DVer = new Scene2D() { LayerName = "Dimension lines" };

            if (rectL.Width.IsZero() ||
                rectL.Height.IsZero() ||
                rectR.Width.IsZero() ||
                rectR.Height.IsZero() ||
                dimensionPresenterSetup.DimLineType == CssDimLineType.BaseDimLine) {
                // Basic dimension line: given settings are fine
                PresentBaseDimLine(
                    regions,
                    comp,
                    dimensionPresenterSetup,
                    scene2DHor,
                    scene2DVer,
                    foundWidth);

            } else if (dimensionPresenterSetup.DimLineType == CssDimLineType.BoundDimLineInclCG) {
                // DimLineType is BoundDimLineInclCG
                PresentBoundDimLinesInclLeftBottomCG(
                    regions,
                    comp,
                    dimensionPresenterSetup,
                    scene2DHor,
                    scene2DVer,
                    foundWidth);
            } else {
                // Necessary that the span is sufficient to present all features of the beam section.

                List<double> listXVal = new List<double> {
                    - regions.Btf / 2 - regions.L,
                      regions.Btf / 2 + regions.R,
                };

                // Signs are checked separately because L and R make the outer pair asymmetric. A
                // half-width matching an outer value within 1e-6 is skipped.
                if (!listXVal.Any(x => x.IsEqual(- regions.Btf / 2, 1e-6))) {
                    listXVal.Add(- regions.Btf / 2);
                }
                if (!listXVal.Any(x => x.IsEqual(regions.Btf / 2, 1e-6))) {
                    listXVal.Add(+ regions.Btf / 2);
                }

                if (!listXVal.Any(x => x.IsEqual(- regions.Bbf / 2, 1e-6))) {
                    listXVal.Add(- regions.Bbf / 2);
                }
                if (!listXVal.Any(x => x.IsEqual(regions.Bbf / 2, 1e-6))) {
                    listXVal.Add(+ regions.Bbf / 2);
                }

                if (!listXVal.Any(x => x.IsEqual(- regions.Bw / 2, 1e-6))) {
                    listXVal.Add(- regions.Bw / 2);
                }
                if (!listXVal.Any(x => x.IsEqual(regions.Bw / 2, 1e-6))) {
                    listXVal.Add(+ regions.Bw / 2);
                }


                List<double> listYVal = new List<double> {
                    0,
                    regions.H,
                };

                if (!listYVal.Any(y => y.IsEqual(regions.H2, 1e-6))) {
                    listYVal.Add(regions.H2);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.Hbf, 1e-6))) {
                    listYVal.Add(regions.Hbf);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.Hbf + regions.Hbfh, 1e-6))) {
                    listYVal.Add(regions.Hbf + regions.Hbfh);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.H2 - regions.Htf, 1e-6))) {
                    listYVal.Add(regions.H2 - regions.Htf);
                }
                if (!listYVal.Any(y => y.IsEqual(regions.H2 - regions.Htf - regions.Htfh, 1e-6))) {
                    listYVal.Add(regions.H2 - regions.Htf - regions.Htfh);
                }

                // Horizontal dim
                double x0 = boundLeft + regions.L + regions.Btf / 2;
                // The first row holds the sorted feature points and the second row the overall
                // extent, as in the IgenT overload.
                var dimPoints0 = new Point[2][];
                dimPoints0[0] = new Point[listXVal.Count];
                int count = 0;
                // Adding x0 = boundLeft + L + Btf/2 maps the offsets into scene coordinates, so
                // -Btf/2 - L lands on boundLeft.
                foreach (var val in listXVal.OrderBy(x => x)) { dimPoints0[0][count++] = new Point(val + x0, boundTop); }
                dimPoints0[1] = new Point[] {
                    new Point(boundLeft, boundTop),
                    new Point(boundRight, boundTop),
                };
                DimensionPresenterHelpers.AddDimMultiLevel(dimPoints0, dimPoints0[0][0], 0, scene2DHor,
                    dimensionPresenterSetup, comp, foundWidth, null, true);
                // second dim - all points
                double yFlg = regions.H2 - regions.Htf - regions.Htfh + boundTop;
                // Four points at height yFlg: the outer and inner edges of ±Bw/2 extended by Bwh
                // on each side, all shifted by x0. yFlg is H2 - Htf - Htfh moved into scene
                // coordinates by boundTop.
                var dimPointsFlg = new Point[] {
                    new Point(- regions.Bw / 2 - regions.Bwh + x0, yFlg),
                    new Point(- regions.Bw / 2 + x0, yFlg),
                    new Point(  regions.Bw / 2 + x0, yFlg),
                    new Point(  regions.Bw / 2 + regions.Bwh + x0, yFlg) };
                // When x0 is not zero within 1e-6, the origin lies away from the Btf centre. The
                // four points are then combined with a second row from boundLeft through x = 0 to
                // boundRight, all at yFlg.
                if (!x0.IsZero(1e-6)) {
                    var dimPoints1 = new Point[2][];
                    dimPoints1[0] = dimPointsFlg;
                    dimPoints1[1] = new Point[] {
                        new Point(boundLeft, yFlg),
                        new Point(0, yFlg),
                        new Point(boundRight, yFlg)
                    };
                    // This call uses the overload that takes the scene first and omits comp,
                    // passing the leftmost of the four points as the reference.
                    DimensionPresenterHelpers.AddDimMultiLevel(scene2DHor, dimPoints1, dimPoints1[0][0], 0, dimensionPresenterSetup, foundWidth, null);
                } else {
                    // When x0 is zero, the four points are drawn as a single horizontal chain with
                    // no extra origin row.
                    DimensionPresenterHelpers.AddDimH(dimPointsFlg, false, scene2DHor, dimensionPresenterSetup, DimCollectionType.Chain, comp, foundWidth);
                }

                // Vertical dims
                var dimPoints2 = new Point[2][];
                dimPoints2[0] = new Point[listYVal.Count];
                count = 0;
                // Heights are ordered from largest to smallest y on boundLeft and shifted by
                // boundTop, as in the other overloads.
                foreach (var val in listYVal.OrderByDescending(y => y)) { dimPoints2[0][count++] = new Point(boundLeft, val + boundTop); }
                dimPoints2[1] = new Point[] {
                    new Point(boundLeft, boundBottom),
                    new Point(boundLeft, boundTop),
                };
                DimensionPresenterHelpers.AddDimMultiLevel(dimPoints2, dimPoints2[0][0], 270, scene2DVer,
                    dimensionPresenterSetup, comp, foundWidth, null, true);
                // A chain from the top bound through y = 0 to the bottom bound places the local
                // origin vertically.
                DimensionPresenterHelpers.AddDimVert(new Point[] {
                    new Point(0, boundTop),
                    new Point(0, 0),
                    new Point(0, boundBottom),
                }, false, scene2DVer, dimensionPresenterSetup, DimCollectionType.Chain, comp, foundWidth);
            }
            // The horizontal and vertical scenes are inserted only after the chosen branch has
            // filled them.
            sceneCss.AddBlockInsert(scene2DHor, 1, 0, new Point(), "", null, "");
            sceneCss.AddBlockInsert(scene2DVer, 1, 0, new Point(), "", null, "");
        }
    }
}
