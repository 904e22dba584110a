/*
 * Builds ordered lists of global points for dimension lines across bolt and anchor grids on
 * plates. Each method reads grid offsets from an anchoring or a fastening and sorts them. It
 * places them along the local Y axis (vertical) or X axis of a plate or a given coordinate system,
 * adds reference points such as the profile rectangle's edges or the local origin, and transforms
 * every point to global coordinates. The IConnectedBeam overload derives the profile rectangle
 * from the member's bounding box and passes it to the Rect overload. Every method except
 * GetDimensionLinePointsFromBegin returns an empty list when IsFasteningExploded finds an exploded
 * bolt grid, and that method takes individual bolt positions from ConnectionFactory instead of
 * grid offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;
using SyneLin.Presentation.Scene3D;
using Symmetry = SyneLin.OpenModel.Symmetry;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    internal partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Derives the rectangle the member's cross-section occupies in the plate's local XY plane.
        /// Both corners use x = 0, the section at the member's local origin, with the minimum and
        /// maximum local Y and Z of its bounding box.
        /// </summary>
        private List<IPoint3D> GetDimensionLinePointsForAnchoring(bool vertical, IPlate plate, PlateSizeMethodTypes plateSizeMethod, IFastening fastening, IConnectedBeam member, bool addReferencePoints = true)
        {
            var bbox = member.BoundingBoxInLcs;
            var pt1 = ((ICompoundConnectionPart)member).LCS
                .TransformToGCS(new Point3D(0, bbox.MinimumValue.Y, bbox.MinimumValue.Z));
            var pt2 = ((ICompoundConnectionPart)member).LCS
                .TransformToGCS(new Point3D(0, bbox.MaximumValue.Y, bbox.MaximumValue.Z));

            // Both corners are re-expressed in the plate's local system, and only their X and Y
            // are kept below, so the plate's local Z is dropped.
            var ptA = plate.LCS.TransformToLCS(pt1);
            var ptB = plate.LCS.TransformToLCS(pt2);

            // Rect(Point, Point) builds the smallest rectangle holding both points, so corner
            // order does not matter: Left and Top are the smaller coordinates, Right and Bottom
            // the larger. For example, corners (-50, 100) and (50, -100) give Left -50, Right 50,
            // Top -100, Bottom 100.
            var profileBoundary =
                new System.Windows.Rect(new System.Windows.Point(ptA.X, ptA.Y),
                    new System.Windows.Point(ptB.X, ptB.Y));

            // Because fastening is typed IFastening, this resolves to the fastening overload with
            // a Rect, not the IAnchoring one.
            return GetDimensionLinePointsForAnchoring(vertical, plate, plateSizeMethod, fastening, member,
                profileBoundary, addReferencePoints);
        }
        /// <summary>
        /// Anchoring counterpart of the fastening overload below, with the same layout, but offsets
        /// are read directly from the anchoring's grid-line collections. Points are built in the
        /// plate's local XY plane at z = 0, transformed to global, and returned in the order they
        /// are appended.
        /// </summary>
        private List<IPoint3D> GetDimensionLinePointsForAnchoring(bool vertical, IPlate endPlate, PlateSizeMethodTypes plateSizeMethod, IAnchoring anchoring, IConnectedBeam member, Rect profileBoundary, bool addReferencePoints = true)
        {
            var plates = new List<IPoint3D>();

            // An exploded bolt grid in the editor data yields no points at all.
            if (IsFasteningExploded(anchoring))
            {
                return plates;
            }

            // Only the exact value BehindProfiles returns empty here. A combined flag value that
            // also contains it falls through to the HasFlag tests below.
            if (plateSizeMethod == PlateSizeMethodTypes.BehindProfiles ||
                IsFasteningExploded(anchoring))
            {
                return plates;
            }

            // With AroundProfiles, offsets are measured outward or inward from the edges of the
            // profile rectangle. Otherwise they are measured from the plate's local origin.
            if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.AroundProfiles))
            {
                if (vertical)
                {
                    // When reference points are not wanted, both flags start as true, so no corner
                    // points are emitted and only grid positions remain.
                    bool topAdded = !addReferencePoints;
                    bool bottomAdded = !addReferencePoints;

                    //negative rows
                    foreach (var row in anchoring.HorizontalGridLinesBottom.OrderBy(x => x))
                    {
                        // Rows are sorted ascending, so negative values come first; the top-left
                        // corner is inserted just before the first negative row.
                        if (-row > 0 && !topAdded)
                        {
                            plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                            topAdded = true;
                        }
                        // The bottom corner is inserted once, before the first row whose magnitude
                        // exceeds the Bottom coordinate.
                        if (-row > profileBoundary.Bottom && !bottomAdded)
                        {
                            plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0)));
                            bottomAdded = true;
                        }
                        // A negative row moves from Top toward Bottom by its magnitude. For
                        // example, Top -100 and row -30 give y = -70; with Bottom 100 and no other
                        // rows, the list is the top corner at -100, the row at -70, then the
                        // bottom corner at 100 from the fallback below.
                        plates.Add(endPlate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left, profileBoundary.Top - row, 0)));
                    }

                    // These fallbacks make both profile edges appear whenever reference points are
                    // requested, even if no row triggered them inside the loop.
                    if (!topAdded)
                    {
                        plates.Add(endPlate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                        topAdded = true;
                    }

                    if (!bottomAdded)
                    {
                        plates.Add(endPlate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0)));
                        bottomAdded = true;
                    }

                    //positive rows                        
                    foreach (var row in anchoring.HorizontalGridLinesTop.OrderBy(x => x))
                    {
                        if (row > 0 && !topAdded)
                        {
                            plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0)));
                            topAdded = true;
                        }
                        if (row > profileBoundary.Top && !bottomAdded)
                        {
                            plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                            bottomAdded = true;
                        }
                        // Positive rows are measured outward from Bottom. For example, Bottom 100
                        // and row 40 give y = 140, which follows the bottom edge.
                        plates.Add(endPlate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left, profileBoundary.Bottom + row, 0)));
                    }
                }
                else
                {
                    //columns
                    bool leftAdded = !addReferencePoints;
                    // Columns mirror the rows with X in place of Y, and every point in this branch
                    // shares y = profileBoundary.Top.
                    bool rightAdded = !addReferencePoints;

                    //negative columns 
                    foreach (var row in anchoring.VerticalGridLinesLeft.OrderBy(x => x))
                    {
                        // The top-left corner is inserted before the first negative column, and
                        // the top-right corner before the first column whose magnitude exceeds
                        // Right.
                        if (-row > 0 && !leftAdded)
                        {
                            plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                            leftAdded = true;
                        }
                        if (-row > profileBoundary.Right && !rightAdded)
                        {
                            plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Right, profileBoundary.Top, 0)));
                            rightAdded = true;
                        }
                        // A negative column moves from Left toward Right. For example, Left -50
                        // and column -20 give x = -30.
                        plates.Add(endPlate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left - row, profileBoundary.Top, 0)));
                    }
                    // These fallback corners ensure both vertical profile edges are marked when
                    // reference points are requested.
                    if (!leftAdded)
                    {
                        plates.Add(endPlate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                        leftAdded = true;
                    }
                    if (!rightAdded)
                    {
                        plates.Add(endPlate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Right, profileBoundary.Top, 0)));
                        rightAdded = true;
                    }

                    // positive columns
                    foreach (var row in anchoring.VerticalGridLinesRight.OrderBy(x => x))
                    {

                        if (row > 0 && !leftAdded)
                        {
                            plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Right, profileBoundary.Top, 0)));
                            leftAdded = true;
                        }
                        if (row > profileBoundary.Left && !rightAdded)
                        {
                            plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                            rightAdded = true;
                        }
                        // A positive column is measured outward from Right. For example, Right 50
                        // and column 25 give x = 75.
                        plates.Add(endPlate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Right + row, profileBoundary.Top, 0)));
                    }
                    if (!leftAdded)
                    {
                        plates.Add(endPlate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Right, profileBoundary.Top, 0)));
                    }

                    if (!rightAdded)
                    {
                        plates.Add(endPlate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                        rightAdded = true;
                    }
                }
            }
            else
            {
                // Origin-based branch: points lie on the plate's local Y axis (x = 0) for vertical
                // lines or on its X axis otherwise.
                if (vertical)
                {
                    // added0 makes the local origin appear at most once across both passes. If
                    // reference points are off, it never appears.
                    bool added0 = !addReferencePoints;

                    //from first row
                    var orderedRows = anchoring.HorizontalGridLinesBottom.OrderBy(x => x);
                    // With TopBottomProfileFlanges, the bottom grid lines are first emitted
                    // mirrored (each at -row), then again as given in the second pass; without the
                    // flag only the second pass runs. For example, rows {10, 30} with the flag
                    // give -10, -30, origin, 10, 30.
                    if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.TopBottomProfileFlanges))
                    {
                        foreach (var row in orderedRows)
                        {
                            // The origin is inserted before the first mirrored value that is
                            // positive, that is, before the first negative row.
                            if (-row > 0 && !added0)
                            {
                                plates.Add(endPlate.LCS.TransformToGCS(
                                    new Point3D(0, 0, 0)));
                                added0 = true;
                            }

                            plates.Add(endPlate.LCS.TransformToGCS(
                                    new Point3D(0, -row, 0)));
                        }

                        // If no row was negative, the origin closes the mirrored pass, so the
                        // second pass cannot insert it again.
                        if (!added0)
                        {
                            plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(0, 0, 0)));
                            added0 = true;
                        }
                    }

                    //from last row
                    orderedRows = anchoring.HorizontalGridLinesBottom.OrderBy(x => x);
                    // The second pass reads HorizontalGridLinesBottom again and inserts the origin
                    // just before the first positive row. For example, rows {-20, 10} without the
                    // flag give -20, origin, 10 in ascending order.
                    foreach (var row in orderedRows)
                    {
                        if (row > 0 && !added0)
                        {
                            plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(0, 0, 0)));
                            added0 = true;
                        }

                        plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(0, row, 0)));
                    }
                    // If every row is zero or negative, or there are none, the origin is appended
                    // last, unless reference points are off.
                    if (!added0)
                    {
                        plates.Add(endPlate.LCS.TransformToGCS(
                            new Point3D(0, 0, 0)));
                    }
                }
                else
                {
                    // Same scheme as the vertical branch, using VerticalGridLinesLeft for both
                    // passes and the plate's local X axis.
                    bool added0 = !addReferencePoints;

                    //from first column
                    var orderedColumns = anchoring.VerticalGridLinesLeft.OrderBy(x => x);
                    // With the flag, each column is first emitted mirrored at -column. For
                    // example, columns {15} give -15, origin, 15.
                    if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.TopBottomProfileFlanges))
                    {
                        foreach (var column in orderedColumns)
                        {
                            if (-column > 0 && !added0)
                            {
                                plates.Add(endPlate.LCS.TransformToGCS(
                                    new Point3D(0, 0, 0)));
                                added0 = true;
                            }

                            plates.Add(endPlate.LCS.TransformToGCS(
                                    new Point3D(-column, 0, 0)));
                        }

                        if (!added0)
                        {
                            plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(0, 0, 0)));
                            added0 = true;
                        }
                    }

                    //from last column
                    orderedColumns = anchoring.VerticalGridLinesLeft.OrderBy(x => x);
                    // The origin goes in before the first positive column, so this pass stays
                    // ascending when the mirrored pass was skipped.
                    foreach (var column in orderedColumns)
                    {
                        if (column > 0 && !added0)
                        {
                            plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(0, 0, 0)));
                            added0 = true;
                        }

                        plates.Add(endPlate.LCS.TransformToGCS(
                                new Point3D(column, 0, 0)));
                    }

                    if (!added0)
                    {
                        plates.Add(endPlate.LCS.TransformToGCS(
                            new Point3D(0, 0, 0)));
                    }
                }
            }

            return plates;
        }

        /// <summary>
        /// Fastening version of the anchoring overload above: offsets come from the fastening's
        /// number groups, converted to doubles by NumberGroupsHelper. Branching, reference-point
        /// handling and coordinates follow the same rules.
        /// </summary>
        private List<IPoint3D> GetDimensionLinePointsForAnchoring(bool vertical, IPlate plate, PlateSizeMethodTypes plateSizeMethod, IFastening fastening, IConnectedBeam member, Rect profileBoundary, bool addReferencePoints = true)
        {
            var plates = new List<IPoint3D>();

            if (IsFasteningExploded(fastening))
            {
                return plates;
            }

            if (plateSizeMethod == PlateSizeMethodTypes.BehindProfiles)
            {
                return plates;
            }

            if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.AroundProfiles))
            {
                if (vertical)
                {
                    // Negative rows come from RowsNegative unless RowsSymmetry is Symm. In that
                    // case Rows is reused, so each value r appears at Top - r here and at Bottom +
                    // r below, placed symmetrically about the profile's centre.
                    bool topAdded = !addReferencePoints;
                    bool bottomAdded = !addReferencePoints;

                    //negative rows
                    foreach (var row in NumberGroupsHelper.ConvertToDoubles(fastening.RowsSymmetry != Symmetry.Symm ? fastening.RowsNegative : fastening.Rows).OrderBy(x => x))
                    {
                        if (-row > 0 && !topAdded)
                        {
                            plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                            topAdded = true;
                        }

                        if (-row > profileBoundary.Bottom && !bottomAdded)
                        {
                            plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0)));
                            bottomAdded = true;
                        }

                        // Symmetric example: Top -100, Bottom 100 and Rows {40}. This loop adds y
                        // = -140, the fallbacks add -100 and 100, and the positive loop adds 140,
                        // giving an ascending list.
                        plates.Add(plate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left, profileBoundary.Top - row, 0)));
                    }

                    if (!topAdded)
                    {
                        plates.Add(plate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                        topAdded = true;
                    }

                    if (!bottomAdded)
                    {
                        plates.Add(plate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0)));
                        bottomAdded = true;
                    }

                    //positive rows                        
                    foreach (var row in NumberGroupsHelper.ConvertToDoubles(fastening.Rows).OrderBy(x => x))
                    {
                        if (row > 0 && !topAdded)
                        {
                            plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0)));
                            topAdded = true;
                        }

                        if (row > profileBoundary.Top && !bottomAdded)
                        {
                            plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                            bottomAdded = true;
                        }

                        plates.Add(plate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left, profileBoundary.Bottom + row, 0)));
                    }
                }
                else
                {
                    //columns
                    bool leftAdded = !addReferencePoints;
                    // Columns use ColsNegative unless ColsSymmetry is Symm, otherwise Cols.
                    // Negative columns land at Left - c and positive ones at Right + c, all at y =
                    // Top.
                    bool rightAdded = !addReferencePoints;

                    //negative columns 
                    foreach (var row in NumberGroupsHelper.ConvertToDoubles(fastening.ColsSymmetry != Symmetry.Symm ? fastening.ColsNegative : fastening.Cols).OrderBy(x => x))
                    {
                        if (-row > 0 && !leftAdded)
                        {
                            plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                            leftAdded = true;
                        }

                        if (-row > profileBoundary.Right && !rightAdded)
                        {
                            plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Right, profileBoundary.Top, 0)));
                            rightAdded = true;
                        }

                        // For example, Left -50 and a negative-side value 30 give x = -80; the
                        // same 30 from Cols below lands at Right + 30.
                        plates.Add(plate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left - row, profileBoundary.Top, 0)));
                    }
                    if (!leftAdded)
                    {
                        plates.Add(plate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                        leftAdded = true;
                    }
                    if (!rightAdded)
                    {
                        plates.Add(plate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Right, profileBoundary.Top, 0)));
                        rightAdded = true;
                    }

                    // positive columns
                    foreach (var row in NumberGroupsHelper.ConvertToDoubles(fastening.Cols).OrderBy(x => x))
                    {

                        if (row > 0 && !leftAdded)
                        {
                            plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Right, profileBoundary.Top, 0)));
                            leftAdded = true;
                        }

                        if (row > profileBoundary.Left && !rightAdded)
                        {
                            plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                            rightAdded = true;
                        }

                        plates.Add(plate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Right + row, profileBoundary.Top, 0)));
                    }
                    if (!leftAdded)
                    {
                        plates.Add(plate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Right, profileBoundary.Top, 0)));
                    }

                    if (!rightAdded)
                    {
                        plates.Add(plate.LCS.TransformToGCS(
                            new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                        rightAdded = true;
                    }
                }
            }
            else
            {
                // Offsets here are measured from the plate's local origin instead of the profile
                // edges.
                if (vertical)
                {
                    bool added0 = !addReferencePoints;

                    //from first row
                    var orderedRows = NumberGroupsHelper.ConvertToDoubles(fastening.Rows).OrderBy(x => x);
                    // With TopBottomProfileFlanges, Rows is emitted mirrored first, so the result
                    // covers both sides of the origin. For example, Rows {20} gives -20, origin,
                    // 20.
                    if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.TopBottomProfileFlanges))
                    {
                        foreach (var row in orderedRows)
                        {
                            if (-row > 0 && !added0)
                            {
                                plates.Add(plate.LCS.TransformToGCS(
                                    new Point3D(0, 0, 0)));
                                added0 = true;
                            }

                            plates.Add(plate.LCS.TransformToGCS(
                                    new Point3D(0, -row, 0)));
                        }

                        if (!added0)
                        {
                            plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(0, 0, 0)));
                            added0 = true;
                        }
                    }

                    //from last row
                    orderedRows = NumberGroupsHelper.ConvertToDoubles(fastening.Rows).OrderBy(x => x);
                    // Rows is converted again rather than reusing the enumerated sequence, and the
                    // origin is inserted before the first positive value.
                    foreach (var row in orderedRows)
                    {
                        if (row > 0 && !added0)
                        {
                            plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(0, 0, 0)));
                            added0 = true;
                        }

                        plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(0, row, 0)));
                    }

                    // The origin goes last when no row is positive, unless reference points are
                    // off.
                    if (!added0)
                    {
                        plates.Add(plate.LCS.TransformToGCS(
                            new Point3D(0, 0, 0)));
                    }
                }
                else
                {
                    bool added0 = !addReferencePoints;

                    //from first column
                    var orderedColumns = NumberGroupsHelper.ConvertToDoubles(fastening.Cols).OrderBy(x => x);
                    // Same mirrored pass for columns along local X, driven by the same flag.
                    if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.TopBottomProfileFlanges))
                    {
                        foreach (var column in orderedColumns)
                        {
                            if (-column > 0 && !added0)
                            {
                                plates.Add(plate.LCS.TransformToGCS(
                                    new Point3D(0, 0, 0)));
                                added0 = true;
                            }

                            plates.Add(plate.LCS.TransformToGCS(
                                    new Point3D(-column, 0, 0)));
                        }

                        if (!added0)
                        {
                            plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(0, 0, 0)));
                            added0 = true;
                        }
                    }

                    //from last column
                    orderedColumns = NumberGroupsHelper.ConvertToDoubles(fastening.Cols).OrderBy(x => x);
                    // The second pass places Cols as given, with the origin before the first
                    // positive column.
                    foreach (var column in orderedColumns)
                    {
                        if (column > 0 && !added0)
                        {
                            plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(0, 0, 0)));
                            added0 = true;
                        }

                        plates.Add(plate.LCS.TransformToGCS(
                                new Point3D(column, 0, 0)));
                    }

                    if (!added0)
                    {
                        plates.Add(plate.LCS.TransformToGCS(
                            new Point3D(0, 0, 0)));
                    }
                }
            }

            return plates;
        }
        /// <summary>
        /// Places anchoring offsets along the Y or X axis of the given coordinate system. There is
        /// no reference-point switch, so the local origin is always included once unless the grid
        /// is exploded or has no Rows or Cols.
        /// </summary>
        private List<IPoint3D> GetDimensionLinePointsForAnchoringAroundPoint(bool vertical,
            IMatrix44 LCS, IAnchoring anchoring)
        {
            var list = new List<IPoint3D>();

            if (IsFasteningExploded(anchoring))
            {
                return list;
            }

            List<double> tmpList = new List<double>();
            if (vertical)
            {
                bool point0Added = false;

                if (anchoring.Rows == null)
                {
                    return list;
                }

                // Each parsed group is expanded to absolute positions and flattened into one list
                // before sorting.
                foreach (var group in AnchoringDataHelper.ParseToGroups(anchoring.Rows))
                {
                    foreach (var rowOffset in AnchoringDataHelper.ParseToAbsPos(group))
                    {
                        tmpList.Add(rowOffset);
                    }
                }

                // For example, positions {-40, 20, 60} give -40, origin, 20, 60: the origin is
                // inserted before the first positive value.
                foreach (var row in tmpList.OrderBy(x => x))
                {
                    if (row > 0 && !point0Added)
                    {
                        list.Add(LCS.TransformToGCS(
                            new Point3D(0, 0, 0)));
                        point0Added = true;
                    }

                    list.Add(LCS.TransformToGCS(
                        new Point3D(0, row, 0)));
                }

                // If no position is positive, the origin is appended last.
                if (!point0Added)
                {
                    list.Add(LCS.TransformToGCS(
                        new Point3D(0, 0, 0)));
                }
            }
            else
            {
                bool point0Added = false;

                // Column offsets are parsed and ordered the same way along the local X axis.
                if (anchoring.Cols == null)
                {
                    return list;
                }

                foreach (var group in AnchoringDataHelper.ParseToGroups(anchoring.Cols))
                {
                    foreach (var colOffset in AnchoringDataHelper.ParseToAbsPos(group))
                    {
                        tmpList.Add(colOffset);
                    }
                }

                foreach (var column in tmpList.OrderBy(x => x))
                {
                    if (column > 0 && !point0Added)
                    {
                        list.Add(LCS.TransformToGCS(
                            new Point3D(0, 0, 0)));
                        point0Added = true;
                    }

                    list.Add(LCS.TransformToGCS(
                        new Point3D(column, 0, 0)));
                }

                if (!point0Added)
                {
                    list.Add(LCS.TransformToGCS(
                        new Point3D(0, 0, 0)));
                }
            }

            return list;
        }

        /// <summary>
        /// Returns true only when editor data exists and at least one bolt grid's flags equal
        /// Exploded exactly. A value combining Exploded with other flags does not match, and
        /// missing editor data gives false.
        /// </summary>
        private static bool IsFasteningExploded(IAnchoring anchoring)
        {
            if (anchoring.EditorData != null)
            {
                if (anchoring.EditorData.BoltGrids.Any(grid =>
                        grid.MyFlags == BoltGridEditorData.Flags.Exploded))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same test as the anchoring version, applied to a fastening's editor data.
        /// </summary>
        private static bool IsFasteningExploded(IFastening fastening)
        {
            if (fastening.EditorData != null)
            {
                if (fastening.EditorData.BoltGrids.Any(grid =>
                        grid.MyFlags == BoltGridEditorData.Flags.Exploded))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Uses Rows for vertical lines and Cols otherwise. A null, empty or exploded grid yields
        /// an empty array.
        /// </summary>
        private IList<IPoint3D> GetDimensionLinePointsForAnchoringAroundPoint(bool vertical,
            IMatrix44 LCS, IFastening fastening)
        {
            NumberGroups groups = vertical ? fastening.Rows : fastening.Cols;

            if (groups == null || groups.Count == 0 || IsFasteningExploded(fastening))
            {
                return Array.Empty<IPoint3D>();
            }

            var tmpList = NumberGroupsHelper.ConvertToDoubles(groups);

            // Zero is added only if absent, so a grid line already at 0 does not produce a second
            // origin. For example, {-50, 50} becomes -50, 0, 50 after sorting.
            if (!tmpList.Contains(0))
            {
                tmpList.Add(0);
            }

            tmpList.Sort();

            // Each sorted offset becomes a point on the local Y axis (vertical) or X axis and is
            // then transformed to global coordinates.
            var list = tmpList.Select(item => vertical
                    ? LCS.TransformToGCS(new Point3D(0, item, 0))
                    : LCS.TransformToGCS(new Point3D(item, 0, 0))
            ).ToArray();

            return list;
        }

        /// <summary>
        /// Takes individual bolt positions, generated against a zero-size rectangle at (0, 0) given
        /// by default(Rect), rather than grid-line offsets.
        /// </summary>
        private IList<IPoint3D> GetDimensionLinePointsFromBegin(bool vertical,
            IMatrix44 LCS, IFastening fastening)
        {
            List<Point> boltsOffset = ConnectionFactory.CreateRectangularPoints(fastening, default(Rect)).ToList();

            if (boltsOffset.Count == 0)
            {
                return Array.Empty<IPoint3D>();
            }

            var tmpList = new List<double>();
            if (vertical)
            {
                // One coordinate is taken per bolt, with no duplicates removed. A grid of 2 rows
                // by 3 columns therefore gives each row's Y three times.
                tmpList.AddRange(boltsOffset.Select(p => p.Y));
            }
            else
            {
                tmpList.AddRange(boltsOffset.Select(p => p.X));
            }

            // The origin is added if no bolt sits at 0, and sorting places it among the bolt
            // coordinates.
            if (!tmpList.Contains(0))
            {
                tmpList.Add(0);
            }

            tmpList.Sort();

            var list = tmpList.Select(item => vertical
                    ? LCS.TransformToGCS(new Point3D(0, item, 0))
                    : LCS.TransformToGCS(new Point3D(item, 0, 0))
            ).ToArray();

            return list;
        }
    }
}
