/*
 * Maps a rebar shape, whose points hold their distance along a path in X, onto a parent element's
 * 3D polyline whose vertices come with their own distances, and returns two point sets. The shape
 * result gains a point at each parent vertex distance that falls inside the shape's span. The
 * parent result gains a point at each shape distance, and extends the first or last segment when
 * the shape runs past the ends of the path. The parent result is then trimmed to the shape's
 * first-to-last distance range. Both passes walk forward through the lists, so they expect points
 * in ascending distance order.
 */
using System;
using System.Windows.Media.Media3D;
using System.Collections.Generic;
using System.Linq;


using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Operations;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Merges Point3D of RebarShape and it's RebarParentElement
        /// </summary>
        /// <param name="rebarShapePointMerged">if rebarShapePointMerged is null there is no transfrmmation needed</param>
        public static void MergeRebarShapeAndRebarParentElement(List<IRebarPoint3D> rebarShapePoints,
            List<IRebarPoint3D> rebarParentElementPoints, List<double> rebarParentElementPointsDistancesAlongPath,
            out List<IRebarPoint3D> rebarShapePointMerged,
            out List<IRebarPoint3D> rebarParentElementPointsMerged, out List<double> rebarParentElementGeometryPointsMergedDistancesAlongPath)
        {
            // The parent outputs start empty so that every early return still hands back non-null
            // lists.
            rebarParentElementPointsMerged = new List<IRebarPoint3D>();
            rebarParentElementGeometryPointsMergedDistancesAlongPath = new List<double>();

            rebarShapePointMerged = null;
            // Candidate parent points and their distances are gathered here, index by index, and
            // reach the outputs only after the range trim at the end.
            List<IRebarPoint3D> rebarParentElementPointsMergedTemp = new List<IRebarPoint3D>();
            List<double> rebarParentElementGeometryPointsMergedDistancesAlongPathTemp = new List<double>();

            if (rebarShapePoints != null)
            {
                rebarShapePointMerged = new List<IRebarPoint3D>();
            }

            // Without a parent path or its distances nothing can be mapped, so the parent outputs
            // come back empty and the shape output keeps the value set above.
            if (rebarParentElementPoints == null || rebarParentElementPoints.Count <= 0)
            {
                return;
            }

            if (rebarParentElementPointsDistancesAlongPath == null || rebarParentElementPointsDistancesAlongPath.Count <= 0)
            {
                return;
            }

            //error
            if (rebarParentElementPoints.Count != rebarParentElementPointsDistancesAlongPath.Count)
            {
                // Each parent point needs exactly one distance, because both lists are read with
                // the same index throughout.
                throw new ArgumentException();
            }

            // With no shape points, the parent path is copied unchanged into the outputs.
            if (rebarShapePoints == null || rebarShapePoints.Count <= 0)
            {
                // Each parent point and its distance are carried over by index, and the shape
                // output stays an empty list.
                for (int i = 0; i < rebarParentElementPoints.Count; i++)
                {
                    rebarParentElementPointsMerged.Add(rebarParentElementPoints[i].CreateCopy());
                    rebarParentElementGeometryPointsMergedDistancesAlongPath.Add(rebarParentElementPointsDistancesAlongPath[i]);
                }
            }
            else
            {
                rebarShapePointMerged = new List<IRebarPoint3D>();

                int indexParent = 0;

                // The first shape point is taken as it is; indexParent then marks the next shape
                // point not yet emitted, which is also the end of the current shape segment.
                if (indexParent < rebarShapePoints.Count)
                {
                    rebarShapePointMerged.Add(rebarShapePoints[indexParent].CreateCopy());
                    indexParent++;
                }
                else
                {
                    rebarShapePointMerged.Add(rebarParentElementPoints[indexParent].CreateCopy());
                    indexParent++;
                }

                //parentElementVectors
                for (int i = 0; i < rebarParentElementPoints.Count; i++)
                {
                    // Once every shape point has been emitted, later parent vertices lie past the
                    // shape and add nothing.
                    if (indexParent >= rebarShapePoints.Count)
                    {
                        break;
                    }

                    double parentElDistance =
                        rebarParentElementPointsDistancesAlongPath[i];

                    for (int j = indexParent; j < rebarShapePoints.Count; j++)
                    {
                        // The shape X serves as the distance along the path; j starts at
                        // indexParent, which is at least 1 here, so j - 1 is a valid index.
                        double shapePeDistance = rebarShapePoints[j - 1].X;
                        double shapeDistance = rebarShapePoints[j].X;

                        // A parent vertex that matches a shape point to within 1e-9 adds only that
                        // shape point, with no second interpolated point.
                        if (ValueHelper.IsZero(parentElDistance - shapeDistance, 1e-9))
                        {
                            rebarShapePointMerged.Add(rebarShapePoints[indexParent].CreateCopy());
                            indexParent++;
                        }
                        else if (parentElDistance > shapePeDistance)
                        {
                            // Shape points lying wholly before the parent vertex are emitted and
                            // the scan moves on; once the vertex falls inside a segment, a point
                            // is interpolated there and the inner loop stops so the next parent
                            // vertex is taken.
                            if (parentElDistance > shapeDistance)
                            {
                                rebarShapePointMerged.Add(rebarShapePoints[indexParent].CreateCopy());
                                indexParent++;
                            }
                            else
                            {
                                RebarPoint3D parentInterpolate = new RebarPoint3D();
                                // Example: shape points at X 0 and 10 with Y 0 and 4, and a parent
                                // vertex at distance 5, give k = 0.5 and a new point at X 5, Y 2,
                                // so its X equals the parent distance. Its Weight is not set,
                                // unlike the interpolated points in the parent list.
                                double k = (parentElDistance - shapePeDistance) / (shapeDistance - shapePeDistance);
                                parentInterpolate.X = rebarShapePoints[j - 1].X + k * (rebarShapePoints[j].X - rebarShapePoints[j - 1].X);
                                parentInterpolate.Y = rebarShapePoints[j - 1].Y + k * (rebarShapePoints[j].Y - rebarShapePoints[j - 1].Y);
                                parentInterpolate.Z = rebarShapePoints[j - 1].Z + k * (rebarShapePoints[j].Z - rebarShapePoints[j - 1].Z);
                                rebarShapePointMerged.Add(parentInterpolate);
                                break;
                            }
                        }
                    }
                }

                // Shape points beyond the last parent vertex distance are appended as they are.
                for (int i = indexParent; i < rebarShapePoints.Count; i++)
                {
                    rebarShapePointMerged.Add(rebarShapePoints[i].CreateCopy());
                }

                //shape vectors
                for (int i = 0; i < rebarShapePoints.Count; i++)
                {
                    // This pass handles shape points that lie before the first parent distance,
                    // which the forward walk from the first parent vertex below cannot reach.
                    double shapeDistance = rebarShapePoints[i].X;
                    double parentDistanceToOrigin = rebarParentElementPointsDistancesAlongPath[0];
                    if (shapeDistance < parentDistanceToOrigin)
                    {
                        RebarPoint3D shapeInterpolate = new RebarPoint3D();
                        if (rebarParentElementPointsDistancesAlongPath.Count > 1)
                        {
                            double parentPeDistance = rebarParentElementPointsDistancesAlongPath[1];
                            // k is negative here, so the point is extended backwards along the
                            // first parent segment. Example: parent distances 2 and 6 with shape
                            // distance 0 give k = (0 - 2) / (6 - 2) = -0.5, half a segment before
                            // the first vertex.
                            double k = (shapeDistance - parentDistanceToOrigin) / (parentPeDistance - parentDistanceToOrigin);
                            shapeInterpolate.X = rebarParentElementPoints[0].X + k * (rebarParentElementPoints[1].X - rebarParentElementPoints[0].X);
                            shapeInterpolate.Y = rebarParentElementPoints[0].Y + k * (rebarParentElementPoints[1].Y - rebarParentElementPoints[0].Y);
                            shapeInterpolate.Z = rebarParentElementPoints[0].Z + k * (rebarParentElementPoints[1].Z - rebarParentElementPoints[0].Z);
                        }
                        else
                        {
                            // With a single parent point the offset is applied along X alone,
                            // matching the case at the end of the path.
                            shapeInterpolate.X = rebarParentElementPoints[0].X + shapeDistance - parentDistanceToOrigin;
                            shapeInterpolate.Y = rebarParentElementPoints[0].Y;
                            shapeInterpolate.Z = rebarParentElementPoints[0].Z;
                        }
                        shapeInterpolate.Weight = rebarShapePoints[i].Weight;
                        rebarParentElementPointsMergedTemp.Add(shapeInterpolate);
                        rebarParentElementGeometryPointsMergedDistancesAlongPathTemp.Add(shapeDistance);
                    }
                }

                int parentIndex = 0;
                // The first parent vertex follows the points placed before it, which keeps the
                // temp lists in distance order.
                rebarParentElementPointsMergedTemp.Add(rebarParentElementPoints[parentIndex].CreateCopy());
                rebarParentElementGeometryPointsMergedDistancesAlongPathTemp.Add(rebarParentElementPointsDistancesAlongPath[parentIndex]);
                parentIndex++;

                //shape vectors
                for (int i = 0; i < rebarShapePoints.Count; i++)
                {
                    double shapeDistance = rebarShapePoints[i].X;
                    // j resumes at parentIndex, so vertices already emitted for earlier shape
                    // points are not added again; the 1e-6 tolerance lets a shape point sitting on
                    // a vertex count as having reached it.
                    for (int j = parentIndex; j < rebarParentElementPoints.Count; j++)
                    {
                        double prevParentDistance = rebarParentElementPointsDistancesAlongPath[j - 1];
                        double parentDistance = rebarParentElementPointsDistancesAlongPath[j];
                        if (ValueHelper.IsGreaterOrEqual(shapeDistance, prevParentDistance, 1e-6))
                        {
                            if (ValueHelper.IsGreaterOrEqual(shapeDistance, parentDistance, 1e-6))
                            {
                                // Each parent vertex at or before the shape distance is added in
                                // order, ahead of the shape's interpolated position.
                                rebarParentElementPointsMergedTemp.Add(rebarParentElementPoints[parentIndex].CreateCopy());
                                rebarParentElementGeometryPointsMergedDistancesAlongPathTemp.Add(rebarParentElementPointsDistancesAlongPath[parentIndex]);
                                parentIndex++;
                            }
                            else //prevParentDistance < shapeDistance < parentDistance
                            {
                                RebarPoint3D parentInterpolate = new RebarPoint3D();
                                // Example: parent vertices at distances 0 and 10 with shape
                                // distance 4 give k = 0.4, a point 40% of the way along that
                                // segment that carries the shape point's Weight.
                                double k = (shapeDistance - prevParentDistance) / (parentDistance - prevParentDistance);
                                parentInterpolate.X = rebarParentElementPoints[j - 1].X + k * (rebarParentElementPoints[j].X - rebarParentElementPoints[j - 1].X);
                                parentInterpolate.Y = rebarParentElementPoints[j - 1].Y + k * (rebarParentElementPoints[j].Y - rebarParentElementPoints[j - 1].Y);
                                parentInterpolate.Z = rebarParentElementPoints[j - 1].Z + k * (rebarParentElementPoints[j].Z - rebarParentElementPoints[j - 1].Z);

                                parentInterpolate.Weight = rebarShapePoints[i].Weight;

                                rebarParentElementPointsMergedTemp.Add(parentInterpolate);
                                rebarParentElementGeometryPointsMergedDistancesAlongPathTemp.Add(shapeDistance);
                                break;
                            }
                        }
                    }

                    // When every parent vertex has been emitted, the shape point lies at or beyond
                    // the end of the path and is placed by extending the last segment.
                    if (parentIndex >= rebarParentElementPoints.Count)
                    {
                        int iLastParentIndex = rebarParentElementPoints.Count - 1;
                        double pDistance = rebarParentElementPointsDistancesAlongPath[iLastParentIndex]; //LastIndex

                        // A shape point exactly at the last vertex is skipped, because that vertex
                        // has already been added; so is one before a single parent point, which
                        // the shape vectors above have placed.
                        if (!ValueHelper.HasSameValue(shapeDistance, pDistance) && (iLastParentIndex > 0 || shapeDistance > pDistance))
                        {
                            RebarPoint3D shapePointOut = new RebarPoint3D();
                            if (iLastParentIndex > 0)
                            {
                                double pPrevDistance = rebarParentElementPointsDistancesAlongPath[iLastParentIndex - 1]; //prevIndex
                                // For a shape point past the end, k exceeds 1. Example: a last
                                // segment from distance 6 to 10 and a shape distance of 12 give k
                                // = 1.5.
                                double k = (shapeDistance - pPrevDistance) / (pDistance - pPrevDistance);
                                shapePointOut.X = rebarParentElementPoints[iLastParentIndex - 1].X + k * (rebarParentElementPoints[iLastParentIndex].X - rebarParentElementPoints[iLastParentIndex - 1].X);
                                shapePointOut.Y = rebarParentElementPoints[iLastParentIndex - 1].Y + k * (rebarParentElementPoints[iLastParentIndex].Y - rebarParentElementPoints[iLastParentIndex - 1].Y);
                                shapePointOut.Z = rebarParentElementPoints[iLastParentIndex - 1].Z + k * (rebarParentElementPoints[iLastParentIndex].Z - rebarParentElementPoints[iLastParentIndex - 1].Z);
                            }
                            else
                            {
                                // With only one parent point there is no direction to follow, so the
                                // offset from it is applied along X alone.
                                shapePointOut.X = rebarParentElementPoints[0].X + shapeDistance - pDistance;
                                shapePointOut.Y = rebarParentElementPoints[0].Y;
                                shapePointOut.Z = rebarParentElementPoints[0].Z;
                            }

                            shapePointOut.Weight = rebarShapePoints[i].Weight;

                            rebarParentElementPointsMergedTemp.Add(shapePointOut);
                            rebarParentElementGeometryPointsMergedDistancesAlongPathTemp.Add(shapeDistance);
                        }
                    }
                }

                //union
                //clean solution rebarParentElementPointsMergedTemp
                double shapeDistStart = rebarShapePoints[0].X;
                // The first and last shape X values bound the range that is kept, which holds only
                // when the shape points are in ascending X.
                double shapeDistEnd = rebarShapePoints[rebarShapePoints.Count - 1].X;

                for (int i = 0; i < rebarParentElementPointsMergedTemp.Count; i++)
                {
                    // Parent vertices outside the shape's distance range, widened by 1e-6 on each
                    // side, are dropped, so the parent output covers only the stretch the shape
                    // occupies; points and distances are copied by the same index and stay
                    // aligned.
                    if (rebarParentElementGeometryPointsMergedDistancesAlongPathTemp[i] >= shapeDistStart - 1e-6 && rebarParentElementGeometryPointsMergedDistancesAlongPathTemp[i] <= shapeDistEnd + 1e-6)
                    {
                        rebarParentElementGeometryPointsMergedDistancesAlongPath.Add(rebarParentElementGeometryPointsMergedDistancesAlongPathTemp[i]);
                        rebarParentElementPointsMerged.Add(rebarParentElementPointsMergedTemp[i]);
                    }
                }
            }
        }
    }
}
