/*
 * Collects the weld and cut geometry of a connected member into a bounding box in its projection
 * frame, plus per-plate box sizes and a list of contact points. GetProjectionPoints reads the
 * welds, and CutsExtraProjectionPoints adds where the cut planes meet the member's section. Both
 * extend the same projRect and append to the same projLine, so a caller can run them one after the
 * other to build a combined extent.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace SyneLin.Connections.Tools
{
    /// <summary>
    /// DefaultMemLenCalc.
    /// </summary>
    public partial class DefaultMemLenCalc
    {
        #region projection

        /// <summary>
        /// Returns true when at least one weld was considered. Welds on steel-member plates that
        /// are not coped on both lines go only into projBoxInfo. Welds whose partner plate lacks
        /// the WeldablePlate flag extend projRect and append four points to projLine.
        /// </summary>
        private static bool GetProjectionPoints(IConnectedBeam c, BoundingBox3D projRect, ref List<Tuple<IPlate, double, double>> projBoxInfo, ref List<IPoint3D> projLine)
        {
            // Every point added to projRect passes through this matrix, so the box is measured in
            // the frame it gives.
            IMatrix44 matrixM = GetTransformationMatrix(c);

            bool found = false;
            // A member that is an IPoint only counts its own welds, and all of their endpoints go
            // into projRect without any partner filtering.
            if (c is IPoint)
            {
                if (c is IWeldable p)
                {
                    if (p.GetWelds() != null && p.GetWelds().Any())
                    {
                        found = true;
                        using (IEnumerator<IWeld> e = p.GetWelds().GetEnumerator())
                        {
                            while (e.MoveNext())
                            {
                                IWeld w = e.Current;
                                // Only the first segment of each of the two weld lines is used,
                                // giving four corner points per weld.
                                projRect.Union(matrixM.Transform(new Point3(w.GetCat().Item1[0].FirstPoint)));
                                projRect.Union(matrixM.Transform(new Point3(w.GetCat().Item1[0].LastPoint)));
                                projRect.Union(matrixM.Transform(new Point3(w.GetCat().Item2[0].FirstPoint)));
                                projRect.Union(matrixM.Transform(new Point3(w.GetCat().Item2[0].LastPoint)));
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (var part in c.GetWeldablePlates())
                {
                    foreach (IWeld w in part.GetWelds())
                    {
                        // Finishing welds are skipped entirely and do not set found.
                        if (w.IsFinishingWeld())
                        {
                            continue;
                        }

                        // found is set before the partner type is checked, so a weld whose second
                        // partner is not an IPlate still makes the method return true.
                        found = true;
                        if (w.GetPartners()[1] is IPlate thickPlate)
                        {
                            if ((thickPlate.UsageInConnection & PlateUsage.SteelMember) == PlateUsage.SteelMember)
                            {
                                // A steel-member plate whose weld is coped on both lines falls
                                // through to the WeldablePlate check below instead of being
                                // recorded here.
                                if (w.GetCopedLine() != WeldLinePlacemet.Both)
                                {
                                    BoundingBox3D boxInfo = new BoundingBox3D();
                                    boxInfo.Union(matrixM.Transform(new Point3(w.GetCat().Item1[0].FirstPoint)));
                                    boxInfo.Union(matrixM.Transform(new Point3(w.GetCat().Item1[0].LastPoint)));
                                    boxInfo.Union(matrixM.Transform(new Point3(w.GetCat().Item2[0].FirstPoint)));
                                    boxInfo.Union(matrixM.Transform(new Point3(w.GetCat().Item2[0].LastPoint)));
                                    double length;
                                    double width;
                                    // The two axes swap roles by member type. If the box spans 0.2
                                    // in X and 0.015 in Z, a Bmd.Beam gets length 0.2 and width
                                    // 0.015, and any other member gets length 0.015 and width 0.2.
                                    // Both values are rounded to three decimals.
                                    if (c is Bmd.Beam)
                                    {
                                        length = MathExt.Round(boxInfo.RangeX().Length, 3);
                                        width = MathExt.Round(boxInfo.RangeZ().Length, 3);
                                    }
                                    else
                                    {
                                        length = MathExt.Round(boxInfo.RangeZ().Length, 3);
                                        width = MathExt.Round(boxInfo.RangeX().Length, 3);
                                    }
                                    
                                    projBoxInfo.Add(Tuple.Create(thickPlate, length, width));
                                    // Skips the projRect and projLine update, so this weld affects
                                    // only projBoxInfo.
                                    continue;
                                }
                            }

                            if ((thickPlate.UsageInConnection & PlateUsage.WeldablePlate) != PlateUsage.WeldablePlate)
                            {
                                IPoint3D line0 = w.GetCat().Item1[0].FirstPoint;
                                IPoint3D line1 = w.GetCat().Item1[0].LastPoint;
                                IPoint3D line2 = w.GetCat().Item2[0].FirstPoint;
                                IPoint3D line3 = w.GetCat().Item2[0].LastPoint;

                                projRect.Union(matrixM.Transform(new Point3(line0)));
                                projRect.Union(matrixM.Transform(new Point3(line1)));
                                projRect.Union(matrixM.Transform(new Point3(line2)));
                                projRect.Union(matrixM.Transform(new Point3(line3)));

                                List<IPoint3D> lineNew = new List<IPoint3D>();
                                lineNew.Add(line0);
                                lineNew.Add(line1);
                                lineNew.Add(line2);
                                lineNew.Add(line3);
                                // These points are appended untransformed, unlike the transformed
                                // copies that went into projRect.
                                projLine.AddRange(lineNew);
                            }
                        }
                    }
                }
            }

            return found;
        }
        /// <summary>
        /// Returns false and changes nothing when the member has no cuts. Otherwise it adds four
        /// points per cut, so two cuts add eight points to projLine.
        /// </summary>
        private static bool CutsExtraProjectionPoints(IConnectedBeam c, BoundingBox3D projRect, List<IPoint3D> projLine)
        {
            bool found = false;
            if (!c.GetCuts().Any())
            {
                return found;
            }

            found = true;
            var line = c.StraightLine;

            // Holds the four corners of the circumscribed box cross-section at local x = 0.
            List<System.Windows.Media.Media3D.Point3D> pLinePoint3Ds = new List<System.Windows.Media.Media3D.Point3D>(4);
            var box = c.GetCircumscribedBox();
            // This is the member's own matrix, not the static GetTransformationMatrix(c) used for
            // projRect. It moves the local corners into the space where the cut planes are
            // defined.
            var matrix = c.GetTransformationMatrix();
            pLinePoint3Ds.Add(matrix.Transform(new System.Windows.Media.Media3D.Point3D(0, box.MinPoint.Y, box.MinPoint.Z)));
            pLinePoint3Ds.Add(matrix.Transform(new System.Windows.Media.Media3D.Point3D(0, box.MaxPoint.Y, box.MinPoint.Z)));
            pLinePoint3Ds.Add(matrix.Transform(new System.Windows.Media.Media3D.Point3D(0, box.MinPoint.Y, box.MaxPoint.Z)));
            pLinePoint3Ds.Add(matrix.Transform(new System.Windows.Media.Media3D.Point3D(0, box.MaxPoint.Y, box.MaxPoint.Z)));

            IMatrix44 matrixM = GetTransformationMatrix(c);
            using (IEnumerator<ICut> e = c.GetCuts().GetEnumerator())
            {
                while (e.MoveNext())
                {
                    Plane3D cPlane = e.Current.GetPlane3D();
                    List<System.Windows.Media.Media3D.Point3D>.Enumerator ePoint = pLinePoint3Ds.GetEnumerator();
                    while (ePoint.MoveNext())
                    {
                        var pPoint = ePoint.Current;
                        // Each corner is projected onto the cut plane along the member's
                        // straight-line direction, which gives where that edge of the section
                        // meets the cut.
                        var sectionPoint = Point3Ex.Project(cPlane, pPoint, line.Direction);
                        // The section point is mapped into the projection frame before the union,
                        // while projLine keeps it as computed.
                        projRect.Union(matrixM.Transform(new Point3(sectionPoint)));
                        projLine.Add(new Point3(sectionPoint));

                    }

                }
            }

            return found;
        }

        #endregion
    }


}
