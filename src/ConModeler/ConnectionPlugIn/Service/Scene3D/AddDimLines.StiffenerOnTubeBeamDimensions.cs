/*
 * Builds the linear dimension lines for a stiffener placed in a tube member, as part of the
 * AddDimLines scene-building class. The single method measures the stiffener's outline in its own
 * local coordinate system. It then converts chosen corner and mid-height points back to global
 * coordinates for each dimension. Which dimensions appear depends on the stiffener shape code, the
 * sign of its gap and its first cap-plate offset. Every shape gets an overall length, and some
 * also get gap or cap-offset pieces and width and height chains that place the stiffener within
 * the member's cross-section bounds.
 */
using CI.DataModel;
using CI.Geometry3D;
using CI.ServicesCommon.Presenter;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using PrideZa.Plugin.Presenters;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    internal partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Adds nothing when firstStiff is null. Otherwise firstStiff supplies the geometry and
        /// LCS, and stiff supplies the shape code, gap, cap-plate offsets and the member whose
        /// cross-section bounds set the width and height chains. Every dimension line created is
        /// passed to dataModel.AddDataElement and appended to cache in the same step, so the two
        /// stay matched.
        /// </summary>
        private void GetStiffenerOnTubeBeamDimensions(IDataModel dataModel, IStiffenerParam stiff, List<IModelItem> cache, IPlate firstStiff)
        {
            if (firstStiff != null)
            {
                // Base distance for DimensionPosition. Nested dimensions are placed 0.02 and 0.04
                // less than it, so for a round bar the levels are 0.12, 0.10 and 0.08, and for
                // other shapes 0.2, 0.18 and 0.16.
                double offset = stiff.TubeStiffShape == PlateShapeCode.Area_RoundBar ? 0.120 : 0.2;
                // Bounds of the stiffener in its local coordinate system
                BoundingBox3D bounds = new BoundingBox3D();
                // Each segment's start and end are taken into the plate's local system before
                // inflating, so the box is aligned to the stiffener's axes rather than the global
                // ones. Every later point is built from these local extents and transformed back
                // with TransformToGCS.
                foreach (ISegment3D segment in firstStiff.OriginalGeometry.Outline.Segments)
                {
                    IPoint3D startPoint = firstStiff.LCS.TransformToLCS(segment.StartPoint);
                    IPoint3D endPoint = firstStiff.LCS.TransformToLCS(segment.EndPoint);
                    bounds.Inflate(startPoint);
                    bounds.Inflate(endPoint);
                }
                // Length of Stiffener
                IList<IPoint3D> points = new List<IPoint3D>();
                // For shapes other than round bar, the length runs along local X at the mid-height
                // of the box, from the minimum-X/minimum-Z side to the maximum-X/maximum-Z side. A
                // round bar uses the two opposite box corners instead.
                if (stiff.TubeStiffShape != PlateShapeCode.Area_RoundBar)
                {
                    points.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MinimumValue.X, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MinimumValue.Z)));
                    points.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MaximumValue.Z)));
                }
                else
                {
                    points.Add(firstStiff.LCS.TransformToGCS(bounds.MinimumValue));
                    points.Add(firstStiff.LCS.TransformToGCS(bounds.MaximumValue));
                }
                List<IList<IPoint3D>> dimPoints = new List<IList<IPoint3D>>
                {
                    points
                };
                // The overall length line, created for every shape, sits at the full offset so the
                // width chain and the gap and cap pieces can sit at smaller positions.
                DimLineLinearVM dimLine = new DimLineLinearVM(dimPoints)
                {
                    LCS = new Matrix44(firstStiff.LCS.AxisX, firstStiff.LCS.AxisY),
                    OppositeSide = false,
                    DimensionPosition = offset
                };
                dataModel.AddDataElement(dimLine);
                cache.Add(dimLine);
                // Member width comes from the cross-section bounds and stiffener width from the
                // local X extent of the box. Half their difference is the margin used on each side
                // of the width chain further down.
                double memberWidth = stiff.Member.CrossSection.Bounds.Width;
                double stiffWidth = bounds.MaximumValue.X - bounds.MinimumValue.X;
                // Oval bars get gap dimensioning along local X. A positive gap appends points to
                // the length list, and a negative gap gets its own pair of dimension lines.
                if (stiff.TubeStiffShape == PlateShapeCode.Area_OvalBar)
                {
                    if (stiff.TubeStiffShape == PlateShapeCode.Area_OvalBar && stiff.Gap > 0.0)
                    {
                        // Appends two points outside the box, Gap beyond each X end, to the same
                        // points list that was handed to the length dimension line above. For Gap
                        // = 0.01 and an X range of 0 to 0.5, they lie at -0.01 and 0.51.
                        points.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MinimumValue.X - stiff.Gap, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MinimumValue.Z)));
                        points.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X + stiff.Gap, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MaximumValue.Z)));
                    }
                    // With a negative gap, MinimumValue.X - Gap lies inside the box. For Gap =
                    // -0.01 and a minimum X of 0, the start piece runs from 0 to 0.01, and the end
                    // piece mirrors it from maximum X back by 0.01.
                    if (stiff.Gap < 0.0)
                    {
                        IList<IPoint3D> startGapPoints = new List<IPoint3D>();
                        startGapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MinimumValue.X, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MinimumValue.Z)));
                        startGapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MinimumValue.X - stiff.Gap, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MinimumValue.Z)));
                        List<IList<IPoint3D>> startGapDimPoints = new List<IList<IPoint3D>>
                        {
                            startGapPoints
                        };
                        // Placed at offset - 0.04, a smaller position than the length line. The
                        // end piece below uses the same LCS and position.
                        DimLineLinearVM startGapDimLine = new DimLineLinearVM(startGapDimPoints)
                        {
                            LCS = new Matrix44(firstStiff.LCS.AxisX, firstStiff.LCS.AxisY),
                            OppositeSide = false,
                            DimensionPosition = offset - 0.04
                        };
                        dataModel.AddDataElement(startGapDimLine);
                        cache.Add(startGapDimLine);
                        IList<IPoint3D> endGapPoints = new List<IPoint3D>();
                        endGapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MaximumValue.Z)));
                        endGapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X + stiff.Gap, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MaximumValue.Z)));
                        List<IList<IPoint3D>> endGapDimPoints = new List<IList<IPoint3D>>
                        {
                            endGapPoints
                        };
                        DimLineLinearVM endGapDimLine = new DimLineLinearVM(endGapDimPoints)
                        {
                            LCS = new Matrix44(firstStiff.LCS.AxisX, firstStiff.LCS.AxisY),
                            OppositeSide = false,
                            DimensionPosition = offset - 0.04
                        };
                        dataModel.AddDataElement(endGapDimLine);
                        cache.Add(endGapDimLine);
                    }
                }
                // Cap plates read only the first value of the first inner offset collection. If
                // either collection is empty the value is null, both lifted comparisons below are
                // false, and no cap dimension is added. A zero offset likewise adds nothing.
                if (stiff.IsCapPlate)
                {
                    double? capPlateOffset = stiff.CapPlateOffset.FirstOrDefault()?.FirstOrDefault()?.Value;
                    if (capPlateOffset < 0)
                    {
                        // A negative offset places the points outside the box and appends them to
                        // the points list of the length dimension. For example, an offset of -0.02
                        // with an X range of 0 to 0.5 gives -0.02 and 0.52.
                        points.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MinimumValue.X + (double)capPlateOffset.Value, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MinimumValue.Z)));
                        points.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X - (double)capPlateOffset.Value, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MaximumValue.Z)));
                    }
                    // A positive offset is drawn as two separate pieces, each running from a box
                    // end inward by the offset. For example, 0.02 gives 0.02 to 0 at the start and
                    // 0.48 to 0.5 at the end.
                    if (capPlateOffset > 0)
                    {
                        IList<IPoint3D> startCapPoints = new List<IPoint3D>();
                        startCapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MinimumValue.X + (double)capPlateOffset.Value, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MinimumValue.Z)));
                        startCapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MinimumValue.X, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MinimumValue.Z)));
                        List<IList<IPoint3D>> startCapDimPoints = new List<IList<IPoint3D>>
                        {
                            startCapPoints
                        };
                        DimLineLinearVM startCapDimLine = new DimLineLinearVM(startCapDimPoints)
                        {
                            LCS = new Matrix44(firstStiff.LCS.AxisX, firstStiff.LCS.AxisY),
                            OppositeSide = false,
                            DimensionPosition = offset - 0.04
                        };
                        dataModel.AddDataElement(startCapDimLine);
                        cache.Add(startCapDimLine);
                        IList<IPoint3D> endCapPoints = new List<IPoint3D>();
                        endCapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X - (double)capPlateOffset.Value, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MaximumValue.Z)));
                        endCapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X, (bounds.MinimumValue.Y + bounds.MaximumValue.Y) / 2.0, bounds.MaximumValue.Z)));
                        List<IList<IPoint3D>> endCapDimPoints = new List<IList<IPoint3D>>
                        {
                            endCapPoints
                        };
                        DimLineLinearVM endCapDimLine = new DimLineLinearVM(endCapDimPoints)
                        {
                            LCS = new Matrix44(firstStiff.LCS.AxisX, firstStiff.LCS.AxisY),
                            OppositeSide = false,
                            DimensionPosition = offset - 0.04
                        };
                        dataModel.AddDataElement(endCapDimLine);
                        cache.Add(endCapDimLine);
                    }
                }
                // Ellipse and round bar shapes also get a width chain relating the stiffener to
                // the member, and round bars additionally get a matching height chain.
                if (stiff.TubeStiffShape == PlateShapeCode.Area_Ellipse || stiff.TubeStiffShape == PlateShapeCode.Area_RoundBar)
                {
                    // Widths of stiffener
                    IList<IPoint3D> stiffWidthPoints = new List<IPoint3D>();
                    stiffWidthPoints.Add(firstStiff.LCS.TransformToGCS(bounds.MinimumValue));
                    stiffWidthPoints.Add(firstStiff.LCS.TransformToGCS(bounds.MaximumValue));
                    // The outer points lie beyond each side at the minimum local Y, by half the
                    // member-to-stiffener width difference plus Gap. For a member width of 0.2, a
                    // stiffener width of 0.1 and Gap = 0.005, that is 0.055 beyond each end. The
                    // chain then spans 0.21 and carries the stiffener's own width between its
                    // inner points.
                    stiffWidthPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MinimumValue.X - ((memberWidth - stiffWidth) / 2.0) - stiff.Gap, bounds.MinimumValue.Y, bounds.MinimumValue.Z)));
                    stiffWidthPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X + ((memberWidth - stiffWidth) / 2.0) + stiff.Gap, bounds.MinimumValue.Y, bounds.MinimumValue.Z)));
                    List<IList<IPoint3D>> stiffWidthDimPoints = new List<IList<IPoint3D>>
                    {
                        stiffWidthPoints
                    };
                    // Placed at offset - 0.02, between the length line and the gap pieces.
                    DimLineLinearVM stiffDimLine = new DimLineLinearVM(stiffWidthDimPoints)
                    {
                        LCS = new Matrix44(firstStiff.LCS.AxisX, firstStiff.LCS.AxisY),
                        OppositeSide = false,
                        DimensionPosition = offset - 0.02
                    };
                    dataModel.AddDataElement(stiffDimLine);
                    cache.Add(stiffDimLine);
                    // Any nonzero gap, positive or negative, gets its own pieces at the maximum
                    // local Y. Each runs from the chain's outer point back to the point half the
                    // width difference outside the stiffener, so it is exactly Gap long. A
                    // negative Gap puts the outer point nearer the stiffener than that point.
                    if (Math.Abs(stiff.Gap) > 0)
                    {
                        IList<IPoint3D> startGapPoints = new List<IPoint3D>();
                        startGapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MinimumValue.X - ((memberWidth - stiffWidth) / 2.0) - stiff.Gap, bounds.MaximumValue.Y, bounds.MinimumValue.Z)));
                        startGapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MinimumValue.X - ((memberWidth - stiffWidth) / 2.0), bounds.MaximumValue.Y, bounds.MinimumValue.Z)));
                        List<IList<IPoint3D>> startGapDimPoints = new List<IList<IPoint3D>>
                        {
                            startGapPoints
                        };
                        DimLineLinearVM startGapDimLine = new DimLineLinearVM(startGapDimPoints)
                        {
                            LCS = new Matrix44(firstStiff.LCS.AxisX, firstStiff.LCS.AxisY),
                            OppositeSide = false,
                            DimensionPosition = offset - 0.04
                        };
                        dataModel.AddDataElement(startGapDimLine);
                        cache.Add(startGapDimLine);
                        IList<IPoint3D> endGapPoints = new List<IPoint3D>();
                        endGapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X + ((memberWidth - stiffWidth) / 2.0) + stiff.Gap, bounds.MaximumValue.Y, bounds.MinimumValue.Z)));
                        endGapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X + ((memberWidth - stiffWidth) / 2.0), bounds.MaximumValue.Y, bounds.MinimumValue.Z)));
                        List<IList<IPoint3D>> endGapDimPoints = new List<IList<IPoint3D>>
                        {
                            endGapPoints
                        };
                        DimLineLinearVM endGapDimLine = new DimLineLinearVM(endGapDimPoints)
                        {
                            LCS = new Matrix44(firstStiff.LCS.AxisX, firstStiff.LCS.AxisY),
                            OppositeSide = false,
                            DimensionPosition = offset - 0.04
                        };
                        dataModel.AddDataElement(endGapDimLine);
                        cache.Add(endGapDimLine);
                    }
                    // Round bars repeat the length, chain and gap pattern along local Y. Each
                    // dimension is built with the axes passed to Matrix44 swapped, AxisY first
                    // instead of AxisX first.
                    if (stiff.TubeStiffShape == PlateShapeCode.Area_RoundBar)
                    {
                        // Height of stiffener
                        IList<IPoint3D> stiffHeightPoints = new List<IPoint3D>();
                        // Uses the same two opposite box corners as the round bar's length
                        // dimension; only the swapped LCS differs.
                        stiffHeightPoints.Add(firstStiff.LCS.TransformToGCS(bounds.MinimumValue));
                        stiffHeightPoints.Add(firstStiff.LCS.TransformToGCS(bounds.MaximumValue));
                        List<IList<IPoint3D>> stiffHeightDimPoints = new List<IList<IPoint3D>>
                        {
                            stiffHeightPoints
                        };
                        DimLineLinearVM stiffHeightDimLine = new DimLineLinearVM(stiffHeightDimPoints)
                        {
                            LCS = new Matrix44(firstStiff.LCS.AxisY, firstStiff.LCS.AxisX),
                            OppositeSide = false,
                            DimensionPosition = offset
                        };
                        dataModel.AddDataElement(stiffHeightDimLine);
                        cache.Add(stiffHeightDimLine);
                        // Member height from the cross-section bounds and stiffener height from
                        // the local Y extent give the half margin on each side, as with the width
                        // chain.
                        double memberHeight = stiff.Member.CrossSection.Bounds.Height;
                        double stiffHeight = bounds.MaximumValue.Y - bounds.MinimumValue.Y;
                        // Height of stiffener within the member
                        IList<IPoint3D> stiffHeightWidthPoints = new List<IPoint3D>();
                        stiffHeightWidthPoints.Add(firstStiff.LCS.TransformToGCS(bounds.MinimumValue));
                        stiffHeightWidthPoints.Add(firstStiff.LCS.TransformToGCS(bounds.MaximumValue));
                        // The outer points sit at the minimum and maximum X, pushed along Y by
                        // half the height difference plus Gap. For a member height of 0.3, a
                        // stiffener height of 0.1 and Gap = 0.005, they lie 0.105 beyond each Y
                        // end.
                        stiffHeightWidthPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MinimumValue.X, bounds.MinimumValue.Y - ((memberHeight - stiffHeight) / 2.0) - stiff.Gap, bounds.MinimumValue.Z)));
                        stiffHeightWidthPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X, bounds.MaximumValue.Y + ((memberHeight - stiffHeight) / 2.0) + stiff.Gap, bounds.MinimumValue.Z)));
                        List<IList<IPoint3D>> stiffHeightWidthDimPoints = new List<IList<IPoint3D>>
                        {
                            stiffHeightWidthPoints
                        };
                        DimLineLinearVM stiffHeightWidthDimLine = new DimLineLinearVM(stiffHeightWidthDimPoints)
                        {
                            LCS = new Matrix44(firstStiff.LCS.AxisY, firstStiff.LCS.AxisX),
                            OppositeSide = false,
                            DimensionPosition = offset - 0.02
                        };
                        dataModel.AddDataElement(stiffHeightWidthDimLine);
                        cache.Add(stiffHeightWidthDimLine);
                        // The height gap pieces sit at the maximum local X and mirror the width
                        // gap pieces. Each is exactly Gap long along Y and placed at offset -
                        // 0.04.
                        if (Math.Abs(stiff.Gap) > 0)
                        {
                            IList<IPoint3D> startHeightGapPoints = new List<IPoint3D>();
                            startHeightGapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X, bounds.MinimumValue.Y - ((memberHeight - stiffHeight) / 2.0) - stiff.Gap, bounds.MinimumValue.Z)));
                            startHeightGapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X, bounds.MinimumValue.Y - ((memberHeight - stiffHeight) / 2.0), bounds.MinimumValue.Z)));
                            List<IList<IPoint3D>> startHeightGapDimPoints = new List<IList<IPoint3D>>
                            {
                                startHeightGapPoints
                            };
                            DimLineLinearVM startHeightGapDimLine = new DimLineLinearVM(startHeightGapDimPoints)
                            {
                                LCS = new Matrix44(firstStiff.LCS.AxisY, firstStiff.LCS.AxisX),
                                OppositeSide = false,
                                DimensionPosition = offset - 0.04
                            };
                            dataModel.AddDataElement(startHeightGapDimLine);
                            cache.Add(startHeightGapDimLine);
                            IList<IPoint3D> endHeightGapPoints = new List<IPoint3D>();
                            endHeightGapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X, bounds.MaximumValue.Y + ((memberHeight - stiffHeight) / 2.0) + stiff.Gap, bounds.MinimumValue.Z)));
                            endHeightGapPoints.Add(firstStiff.LCS.TransformToGCS(new Point3D(bounds.MaximumValue.X, bounds.MaximumValue.Y + ((memberHeight - stiffHeight) / 2.0), bounds.MinimumValue.Z)));
                            List<IList<IPoint3D>> endHeightGapDimPoints = new List<IList<IPoint3D>>
                            {
                                endHeightGapPoints
                            };
                            DimLineLinearVM endHeightGapDimLine = new DimLineLinearVM(endHeightGapDimPoints)
                            {
                                LCS = new Matrix44(firstStiff.LCS.AxisY, firstStiff.LCS.AxisX),
                                OppositeSide = false,
                                DimensionPosition = offset - 0.04
                            };
                            dataModel.AddDataElement(endHeightGapDimLine);
                            cache.Add(endHeightGapDimLine);
                        }
                    }
                }
            }
        }
    }
}
