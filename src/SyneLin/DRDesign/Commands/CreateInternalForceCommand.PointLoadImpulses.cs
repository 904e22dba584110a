/*
 * Splits each summed concentrated force at a member reference line into components along and
 * across the line, and carries each summed moment over. Point loads are grouped by their shared
 * Point object and load type. A force is rotated into the frame of the reference-line tangent
 * through its point, and a separate load is created for each component that is not near zero. The
 * component along the tangent may be moved to where a ray meets the merged outline of the member
 * parts. Each group of loads that was replaced is removed from the calc case at the end.
 */
using System.Linq;
using System.Collections.Generic;
using SyneLin.DRDesignDRModel2DClearSript;
using System.Runtime.InteropServices;
using System;
using CI.Geometry2D;
using GALVENO.StructModel.Loading;
using ClipperLib;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesign.Commands
{
    [Guid("EB610D9D-28A6-4717-8391-B97F9F615ADB")]
    public sealed partial class CreateInternalForceCommand : DRDesignCommandBase
    {
        /// <summary>
        /// Creates new loads through the model factory for calcCase and modelGroup, and removes the
        /// replaced originals from calcCase.Impulses. Loads whose point lies on no reference line,
        /// or whose tangent cannot be found, are left unchanged.
        /// </summary>
        private static void ApplyPointLoadImpulses(IScriptExecutionContext exc, IDRModel2D model, IDRCalcCase2D calcCase, Model2DGroup modelGroup)
        {
            // Taking a snapshot keeps loads created below out of this loop, and lets the later
            // removal change calcCase.Impulses while nothing is iterating it.
            var loads = calcCase.Impulses.OfType<PointLoadImpulse2D>().ToList();
            if (loads != null)
            {
                if (loads.Count > 0)
                {
                    // The part regions are joined into one outline below, so the ray cast later
                    // meets the outer boundary rather than the shared edges between parts.
                    IEnumerable<IRegion2D> mesh = model.Member.Parts.OfType<MemberPart2D>().Select(a => a.Region);
                    ClipperController clipper = new ClipperController(5.0, 1e7, true);
                    clipper.SubjectFillType = PolyFillType.pftNonZero;
                    clipper.ClipFillType = PolyFillType.pftNonZero;

                    clipper.AddRegions(mesh, PolyType.ptSubject);
                    // Computed once and reused as the intersection target for every load.
                    var mergedMeshResult = clipper.Union();

                    // Holds the original loads already handled. It is both the skip set for the
                    // loop and the removal list at the end.
                    List<PointLoadImpulse2D> listNew = new List<PointLoadImpulse2D>();
                    foreach (var item in loads)
                    {
                        // A load that was summed into an earlier load's group is already in
                        // listNew, so it is skipped.
                        bool isNew = listNew.Contains(item);
                        if (!isNew)
                        {
                            IPolyLine2D polyLine = null;
                            
                            // Takes the first part whose group carries a reference line passing
                            // within 1e-5 of the load point.
                            foreach (var group in model.Member.Parts) 
                            {
                                Model2DGroup m2D = model.Member.Groups.FirstOrDefault(a => a.ReferenceID == group.ID);
                                if (m2D != null)
                                {
                                    var refAttr = m2D.GetAttribute<Member1DAttribute>();
                                    if (refAttr != null)
                                    {
                                        if (refAttr.ReferenceLine != null)
                                        {
                                            if (refAttr.ReferenceLine.IsCurveOverlap(item.Point.Location, out int index, 1e-5))
                                            {
                                                polyLine = refAttr.ReferenceLine;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            if (polyLine != null)
                            {
                                // The normalized parameter is scaled by Length to give the arc
                                // distance that TangentAtLength expects.
                                double u = polyLine.GetParameterByDistanceNormalized(item.Point.Location, 1e-5);


                                if (polyLine.TangentAtLength(u * polyLine.Length, out System.Windows.Vector T))
                                {
                                    // Vector.AngleBetween returns a signed angle in degrees, so a
                                    // tangent of (0,1) gives 90. The same degree value is stored
                                    // as each new load's Coefficient.
                                    double angle = Vector.AngleBetween(new System.Windows.Vector(1.0,0.0), T);

                                    Matrix mtrx = new Matrix();
                                    // Rotating by -angle turns global vectors into the tangent
                                    // frame. With angle 90, a global force (0,-10) becomes
                                    // (-10,0), which is entirely along the line.
                                    mtrx.RotateAt(-angle, 0.0, 0.0);

                                    // The product with the identity matrix followed by Invert
                                    // gives the rotation by +angle, which maps tangent-frame
                                    // vectors back to global.
                                    Matrix mtrx_inv = new Matrix();
                                    mtrx_inv = Matrix.Multiply(mtrx_inv, mtrx);
                                    mtrx_inv.Invert();

                                    // All loads of this type sharing this Point object are summed,
                                    // so several impulses at one node become a single resultant
                                    // before it is split.
                                    List<PointLoadImpulse2D> listAllLocal = loads.Where(a => a.Point == item.Point && a.LoadType == item.LoadType).ToList();

                                    // Starts at the default LoadImpulse and adds each grouped load
                                    // component by component. The summed X and Y are used for
                                    // forces, and the summed Z for moments.
                                    LoadImpulse loadNew = new LoadImpulse();
                                    listAllLocal.ForEach(a =>
                                    {
                                        loadNew = new LoadImpulse(loadNew.X + a.LoadImpulse.X, loadNew.Y + a.LoadImpulse.Y, loadNew.Z + a.LoadImpulse.Z);
                                    });

                                    if (item.LoadType == LoadType.Force)
                                    {
                                        Vector vect = mtrx.Transform(new Vector(loadNew.X, loadNew.Y));
                                        // The tangential component gets its own load only when
                                        // IsZero rejects it at a tolerance of 0.001.
                                        if (!IsZero(vect.X, 0.001))
                                        {
                                            PointLoadImpulse2D newLoad = (model.Create as IDRModelFactory2D).ModelElement(exc, calcCase, modelGroup) as PointLoadImpulse2D;
                                            newLoad.ConcentrationType = item.ConcentrationType;
                                            newLoad.Point = item.Point;
                                            newLoad.Coefficient = angle;
                                            newLoad.LoadDirection = item.LoadDirection;
                                            newLoad.LoadType = item.LoadType;
                                            newLoad.SymmetryCenter = item.SymmetryCenter;
                                            // The tangential magnitude is written into the Y slot
                                            // of the new impulse.
                                            newLoad.LoadImpulse = new LoadImpulse(0.0, vect.X, 0.0);

                                            Point point = item.Point.Location;
                                            // The local vector (0, vect.X) lies along the normal
                                            // of the tangent. Rotated back to global, it becomes
                                            // the direction of the ray cast from the load point.
                                            Vector r = mtrx_inv.Transform(new Vector(0.0, vect.X));
                                            // point and r are passed by reference. Only the
                                            // returned intersections are used here.
                                            var col = new Geometry2DExtension().IntersectionWithRegions(mergedMeshResult, ref point, ref r);
                                            if (col != null)
                                            {
                                                if (col.Count > 0)
                                                {
                                                    Matrix matrixInter = new Matrix();
                                                    matrixInter.Translate(-point.X, -point.Y);
                                                    // After translating to the load point and rotating r
                                                    // onto +Y, the Y coordinate of each intersection is
                                                    // its signed distance along r.
                                                    matrixInter.Rotate(-Vector.AngleBetween(new Vector(0.0, 1.0), r));
                                                    System.Windows.Point intersecPoint = new System.Windows.Point();
                                                    double? minDist = null;

                                                    foreach (var item1 in col)
                                                    {
                                                        Point pointLocalProj = matrixInter.Transform(item1.Point);
                                                        var dist = pointLocalProj.Y;
                                                        
                                                        // The smallest projected value is kept, so a hit
                                                        // behind the load point (negative Y) wins over one
                                                        // ahead of it.
                                                        if (!minDist.HasValue || dist < minDist.Value)
                                                        {
                                                            minDist = dist;
                                                            intersecPoint = item1.Point;
                                                        }
                                                    }
                                                    if (minDist.HasValue)
                                                    {
                                                        // An existing Point2D is reused only when its
                                                        // location equals the intersection exactly.
                                                        // Otherwise a new solver point is created at that
                                                        // location.
                                                        SolverData solverPolyLine = model.Points.FirstOrDefault(a => a is Point2D solverPoint && solverPoint.Location == intersecPoint);
                                                        if (solverPolyLine == null)
                                                        {
                                                            solverPolyLine = (model.Create as IDRModelFactory2D).ModelElement(exc) as SolverData;
                                                            (solverPolyLine as Point2D).Location = intersecPoint;
                                                        }
                                                        // This moves the new tangential load away from the
                                                        // original point and onto the outline intersection.
                                                        newLoad.Point = solverPolyLine as Point2D;
                                                    }

                                                }
                                            }
                                        }
                                        // The normal component stays at the original point and is
                                        // written into the X slot of the new impulse.
                                        if (!IsZero(vect.Y, 0.001))
                                        {
                                            PointLoadImpulse2D newLoad1 = (model.Create as IDRModelFactory2D).ModelElement(exc, calcCase, modelGroup) as PointLoadImpulse2D;
                                            newLoad1.ConcentrationType = item.ConcentrationType;
                                            newLoad1.Point = item.Point;
                                            newLoad1.Coefficient = angle;
                                            newLoad1.LoadDirection = item.LoadDirection;
                                            newLoad1.LoadType = item.LoadType;
                                            newLoad1.SymmetryCenter = item.SymmetryCenter;
                                            newLoad1.LoadImpulse = new LoadImpulse(vect.Y, 0.0, 0.0);
                                        }
                                        // Every load of this type at the point is queued for
                                        // deletion.
                                        listNew.AddRange(listAllLocal);
                                    }
                                    // A moment needs no rotation, because only the summed Z is
                                    // carried over, together with the tangent angle as its
                                    // Coefficient.
                                    if (item.LoadType == LoadType.Moment)
                                    {
                                        if (!IsZero(loadNew.Z, 0.001))
                                        {
                                            PointLoadImpulse2D newLoad = (model.Create as IDRModelFactory2D).ModelElement(exc, calcCase, modelGroup) as PointLoadImpulse2D;
                                            newLoad.ConcentrationType = item.ConcentrationType;
                                            newLoad.Point = item.Point;
                                            newLoad.Coefficient = angle;
                                            newLoad.LoadDirection = item.LoadDirection;
                                            newLoad.LoadType = item.LoadType;
                                            newLoad.SymmetryCenter = item.SymmetryCenter;
                                            newLoad.LoadImpulse = new LoadImpulse(0.0, 0.0, loadNew.Z);
                                        }
                                        // As with forces, the whole group is queued, even when no
                                        // replacement moment was created.
                                        listNew.AddRange(listAllLocal);
                                    }
                                }
                            }
                        }
                    }

                    // Removal happens after the loop so that the snapshot and the grouping queries
                    // above see the full original set.
                    foreach (var load in listNew)
                    {
                        calcCase.Impulses.Remove(load);
                    }
                }
            }
        }
    }
}
