/*
 * Builds and measures geometry for reinforcement bars. A hook at one end of a bar becomes a chain
 * of straight segments: an optional straight piece and chords that approximate the bend arc. The
 * chain is ordered to match which end of the bar it belongs to, and it writes the bend start back
 * into the caller's point. The file also sorts the 1D members that cross a design member,
 * interpolates scalars and points linearly between two locations, and turns a position inside one
 * item of a parent path into a fraction of the whole path. The only state these methods touch is
 * the points and segments passed in.
 */
using CI.BasicTypes.PatternRecognition;
using CI.Common;
using CI.CommonService;
using CI.Geometry3D;
using CI.Material;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using CI.StructuralElements;
using PrideZa.Diagnostics;
using LanguageExt;
using Sentry;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Returns the hook as a list of segments, or null when either point or the hook is
        /// missing, or the hook length is zero. isStartEnd must be 1 or 2: 1 orders the chain so it
        /// ends at the bar, and 2 orders it so it starts there. Any other value throws. When
        /// addBend is true, fisrtPoint is changed in place and ends up at the bend start, shifted
        /// by any horizontal skew.
        /// </summary>
        internal static List<ISegment3D> CreateHookBendSegments(IRebarPoint3D fisrtPoint, IPoint3D secondPoint, IRebarHookBend hook, byte isStartEnd, bool addBend, double arcStepAngleBendDeg)
        {
            if (fisrtPoint == null || secondPoint == null)
            {
                return null;
            }

            if (hook == null)
            {
                return null;
            }

            List<ISegment3D> res = new List<ISegment3D>();

            IRebarPoint3D pst = fisrtPoint;
            IPoint3D pf = secondPoint;

            double length = hook.GetLength();

            // A zero-length hook yields null rather than an empty list, so callers must handle
            // null.
            if (MathTools.Equals(length, 0.0, 1e-9))
            {
                return null;
            }


            // This changes the caller's point before any direction is measured. The bar direction
            // and normLength therefore come from a point lying in the Z = 0 plane.
            pst.Z = 0;
            var norm = GeometryTools.CalculateBaseVector(pst, pf);
            // The distance between the two points is kept before normalizing. It later limits how
            // far a negative horizontal skew may shift the hook.
            var normLength = norm.Magnitude;
            norm = GeometryTools.Normalize(ref norm);

            Vector3D lengthDirection = GeometryTools.Normalize(ref norm);
            // The arguments are in the opposite order to norm, which gives the reverse direction.
            // That reverse direction is used to step from fisrtPoint to the bend start.
            var bbb = GeometryTools.CalculateBaseVector(pf, pst);

            // base length direction
            var vb = new Vector3D();
            vb.Set(norm.X, norm.Y, norm.Z);
            vb = GeometryTools.Normalize(ref vb);

            Vector3D temp = hook.GetDirection();

            // circumference origin direction
            Vector3D cvt = GeometryTools.Normalize(ref temp);

            // An inverted hook flips only vb. norm and lengthDirection keep the original bar
            // direction.
            if (hook.IsInverted())
            {
                // when the bend is inverted, the base direction is reversed
                vb.X = -vb.X;
                vb.Y = -vb.Y;
                vb.Z = -vb.Z;
            }

            // try to get vector not parallel with x length direction.
            if (MathTools.Equals(vb, cvt, 1e-10))
            {
                cvt.Set(1, 0, 0);
                if (MathTools.Equals(vb, cvt, 1e-10))
                {
                    cvt.Set(0, 1, 0);
                    if (MathTools.Equals(vb, cvt, 1e-10))
                    {
                        cvt.Set(0, 0, 1);
                        if (MathTools.Equals(vb, cvt, 1e-10))
                        {
                            throw new HooksCannotBeCreatedException();
                        }
                    }
                }
            }

            // va1 is normal to the plane spanned by vb and cvt, and it serves as the bend axis.
            // va0 = va1 × norm lies in the bend plane, perpendicular to the bar, and points from
            // the bend start toward the arc centre.
            temp = GeometryTools.CalculateCrossProduct(vb, cvt);
            var va1 = GeometryTools.Normalize(ref temp);

            temp = GeometryTools.CalculateCrossProduct(va1, norm);
            var va0 = GeometryTools.Normalize(ref temp);


            // pc0 is the point one hypotenuse length along the bar from fisrtPoint. It is the
            // triangle vertex used to find the intermediate bend point.
            Point3D pc0 = GeometryHelper.ToPoint3D(pst);
            GeometryHelper.AddToPoint3D(pc0, lengthDirection, hook.GetHypotenuseLength());

            // Intermediate point to retrive exact bend radius.
            IPoint3D bendMiddlePoint = GeometryHelper.CalcTriangleCathetusPoint(pc0, pst, va1, hook.GetBendInnerDiameter());

            // vy0 is the unit direction between the intermediate bend point and fisrtPoint. It is
            // reused as the direction of the straight tail after the bend.
            var vy = GeometryTools.CalculateBaseVector(bendMiddlePoint, pst);
            var vy0 = GeometryTools.Normalize(ref vy);

            // Without a bend, the hook is a single straight segment from fisrtPoint to the
            // skew-projected intermediate point. The method returns early, so fisrtPoint is
            // neither moved to a bend start nor shifted by the horizontal skew.
            if (!addBend)
            {
                RebarPoint3D hookEndPoint = new RebarPoint3D(GeometryHelper.CalcTriangleCathetusPoint(bendMiddlePoint, pst, vb, hook.GetSkewAngle()));
                ILineSegment3D hookSegment = null;
                if (isStartEnd == 1)
                {
                    hookSegment = new LineSegment3D(hookEndPoint, pst);
                }
                else if (isStartEnd == 2)
                {
                    hookSegment = new LineSegment3D(pst, hookEndPoint);
                }
                else
                    throw new ArgumentOutOfRangeException();

                res.Add(hookSegment);
                return res;
            }

            // The bend start lies hook-length away from fisrtPoint, against the bar direction. The
            // centre then lies hook-length away from the bend start along va0. Both bend start and
            // bend end therefore sit at distance length from the centre, so length acts as the arc
            // radius.
            Point3D bendStartPoint = GeometryHelper.ToPoint3D(pst);
            Vector3D dirStart = GeometryTools.Normalize(ref bbb);
            GeometryHelper.AddToPoint3D(bendStartPoint, dirStart, length);

            // centre of the bend arc
            Point3D center = GeometryHelper.ToPoint3D(bendStartPoint);
            GeometryHelper.AddToPoint3D(center, va0, length);

            var directionVector = GeometryTools.CalculateBaseVector(GeometryHelper.CalcRightTriangleCathetusPoint(bendStartPoint, pst, bendMiddlePoint), bendStartPoint);
            var directionVector1 = GeometryTools.Normalize(ref directionVector);

            Point3D bendEndPoint = GeometryHelper.ToPoint3D(center);
            Vector3D dirEnd = GeometryTools.Normalize(ref directionVector1);
            GeometryHelper.AddToPoint3D(bendEndPoint, dirEnd, length);

            // tangentDist comes from the bend geometry. It is subtracted from the hypotenuse to
            // size the straight tail.
            double tangentDist = GeometryHelper.CalcBendTangentDistance(center, bendStartPoint, bendEndPoint, va1, length);

            List<IRebarPoint3D> bendPoints = null;
            List<double> bendAngles = null;
            // The arc is sampled from bend start to bend end in steps of arcStepAngleBendDeg. Each
            // consecutive pair of sampled points becomes one chord.
            GeometryHelper.GetBendPoints3D(center, bendStartPoint, bendEndPoint, va1, length, arcStepAngleBendDeg, out bendPoints, out bendAngles);

            List<ISegment3D> arcSegments = new List<ISegment3D>();
            if (isStartEnd == 1)
            {
                // For a start hook the samples are walked backwards, so each chord runs toward the
                // bend start. Every chord end is projected by the skew angle, so the chain follows
                // the skewed hook.
                for (int i = bendPoints.Count - 1; i > 0; --i)
                {
                    var p1 = new RebarPoint3D(GeometryHelper.CalcTriangleCathetusPoint(bendPoints[i], pst, vb, hook.GetSkewAngle()));
                    var p2 = new RebarPoint3D(GeometryHelper.CalcTriangleCathetusPoint(bendPoints[i - 1], pst, vb, hook.GetSkewAngle()));
                    var seg = new LineSegment3D(p1, p2);
                    arcSegments.Add(seg);
                }
            }
            else if (isStartEnd == 2)
            {
                for (int i = 0; i < bendPoints.Count - 1; ++i)
                {
                    var p1 = new RebarPoint3D(GeometryHelper.CalcTriangleCathetusPoint(bendPoints[i], pst, vb, hook.GetSkewAngle()));
                    var p2 = new RebarPoint3D(GeometryHelper.CalcTriangleCathetusPoint(bendPoints[i + 1], pst, vb, hook.GetSkewAngle()));
                    var seg = new LineSegment3D(p1, p2);
                    arcSegments.Add(seg);
                }
            }
            else
                throw new ArgumentOutOfRangeException();

            // create tangent segment
            ILineSegment3D tangentSegment = null;
            // The tail takes whatever hypotenuse length the bend does not use. For example, a
            // hypotenuse of 0.25 and a tangentDist of 0.1 give a 0.15 tail from the bend end along
            // vy0. When rest is zero or negative, there is no tail.
            var rest = hook.GetHypotenuseLength() - tangentDist;
            if (rest > 0)
            {
                Point3D rtp = GeometryHelper.ToPoint3D(bendEndPoint);
                Vector3D dirTan = GeometryTools.Normalize(ref vy0);
                GeometryHelper.AddToPoint3D(rtp, dirTan, rest);
                var dp1 = GeometryHelper.CalcTriangleCathetusPoint(bendEndPoint, pst, vb, hook.GetSkewAngle());
                var dp2 = GeometryHelper.CalcTriangleCathetusPoint(rtp, pst, vb, hook.GetSkewAngle());

                var p1 = new RebarPoint3D(dp1);
                var p2 = new RebarPoint3D(dp2);

                // The tail's direction follows the same rule as the chords: toward the bend for a
                // start hook, away from it for an end hook.
                if (isStartEnd == 1)
                {
                    tangentSegment = new LineSegment3D(p2, p1);
                }
                else if (isStartEnd == 2)
                {
                    tangentSegment = new LineSegment3D(p1, p2);
                }
                else
                    throw new ArgumentOutOfRangeException();
            }

            // The list order matches the direction of its segments. A start hook lists the tail
            // first and then the arc; an end hook lists the arc first and then the tail.
            if (isStartEnd == 1)
            {
                if (tangentSegment != null)
                {
                    res.Add(tangentSegment);
                }
                DataManipulation.SafeCollectionAddRange(res, arcSegments);
            }

            else if (isStartEnd == 2)
            {
                DataManipulation.SafeCollectionAddRange(res, arcSegments);
                if (tangentSegment != null)
                {
                    res.Add(tangentSegment);
                }
            }

            else
                throw new ArgumentOutOfRangeException();

            // fisrtPoint is overwritten with the unprojected bend start. The caller can use it as
            // the new end of the bar's straight part.
            pst.X = bendStartPoint.X;
            pst.Y = bendStartPoint.Y;
            pst.Z = bendStartPoint.Z;

            // A nonzero horizontal skew moves every segment, and fisrtPoint, along the bar
            // direction by that amount.
            if (!MathTools.Equals(hook.GetSkewHorizontalLength(), 0.0, 1e-9))
            {
                bool doskew = true;
                if (hook.GetSkewHorizontalLength() < 0)
                {
                    // A negative skew is skipped when its size reaches the distance between the
                    // input points. For example, -0.3 with normLength 0.2 is skipped, while -0.3
                    // with normLength 0.5 shifts everything by -0.3.
                    if (Math.Abs(hook.GetSkewHorizontalLength()) >= normLength)
                    {
                        doskew = false;
                    }
                }
                if (doskew)
                {
                    for (int i = 0; i < res.Count(); i++)
                    {
                        if (res.ElementAt(i) is LineSegment3D)
                        {
                            LineSegment3D segment = res.ElementAt(i) as LineSegment3D;
                            // Both end points of the segment are moved by the same vector, so its
                            // length and direction stay the same.
                            GeometryHelper.AddToPoint3D(segment.StartPoint, lengthDirection, hook.GetSkewHorizontalLength());
                            GeometryHelper.AddToPoint3D(segment.EndPoint, lengthDirection, hook.GetSkewHorizontalLength());
                        }
                        else if (res.ElementAt(i) is ArcSegment3D)
                        {
                            ArcSegment3D segment = res.ElementAt(i) as ArcSegment3D;
                            GeometryHelper.AddToPoint3D(segment.StartPoint, lengthDirection, hook.GetSkewHorizontalLength());
                            GeometryHelper.AddToPoint3D(segment.EndPoint, lengthDirection, hook.GetSkewHorizontalLength());
                            GeometryHelper.AddToPoint3D(segment.IntermedPoint, lengthDirection, hook.GetSkewHorizontalLength());
                        }
                        else
                        {
                            // Only line and arc segments can be shifted. Any other segment type in
                            // the list throws.
                            throw new NotSupportedException();
                        }


                    }
                    // fisrtPoint gets the same shift as the segments, so it stays joined to the
                    // shifted hook.
                    GeometryHelper.AddToPoint3D(pst, lengthDirection, hook.GetSkewHorizontalLength());

                }

            }

            return res;
        }

        /// <summary>
        /// Sort rebar parent element design member - DesignMember - {One or more IMembers} from one end to the other according to start and end nodes, includes rigid links
        /// </summary>
        /// <param name="rebarParentElementDesignMember">The DesignMember</param>
        /// <param name="consistentOrientation">Keep consistet orentation or not </param>
        /// <param name="sameMaterialTypeOnly">include only the same material type as firstMember or for all members crossng beam or column</param>
        /// <param name="sortedMembers">the output sorted IMembers</param>
        /// <returns>0 for ok, -1 for nodesOutOfTolerance, -2 for not connected members, -3 for no nodes available, -4 for bad parameters</returns>
        public static int SortRebarParentElementDesignMember(IRebarParentElementDesignMember rebarParentElementDesignMember, bool consistentOrientation, bool sameMaterialTypeOnly, out IList<IMember1D> sortedMembers, IEnumerable<IRigidLink> rigidLinks)
        {
            sortedMembers = null;

            // A missing design member returns -4 and leaves sortedMembers null.
            var designMemmber = rebarParentElementDesignMember.DesignMember;
            if (designMemmber == null)
            {
                return -4;
            }

            // Only crossing members that are IMember1D are kept. The sorting, the tolerance checks
            // and the other return codes come from SortIMemberList, which also receives the rigid
            // links.
            List<IMember1D> members = designMemmber.GetAllCrossingMembers().Where(o => o is IMember1D).Cast<IMember1D>().ToList();

            return SortIMemberList(members, consistentOrientation, sameMaterialTypeOnly, out sortedMembers, rigidLinks);
        }
        /// <summary>
        /// Interpolates linearly between two values given at two locations, with no clamping. For
        /// example, values 10 and 20 at locations 0 and 4 give 12.5 at location 1. Location 8 would
        /// give 30.
        /// </summary>
        internal static double LinearInterpolation(double value1, double value2, double location1, double location2, double location)
        {
            double len = location2 - location1;
            // When both locations coincide (span under 1e-9), value1 is returned instead of
            // dividing by zero.
            if (MathTools.Equals(len, 0.0, 1e-9))
            {
                return value1;
            }

            return value1 + (value2 - value1) * (location - location1) / len;
        }

        /// <summary>
        /// Interpolates each coordinate with the same ratio. For example, ratio (location -
        /// location1) / len = 0.25 puts the result a quarter of the way from value1 to value2.
        /// </summary>
        internal static IPoint3D LinearInterpolationPoint3D(IPoint3D value1, IPoint3D value2, double location1, double location2, double location)
        {
            double len = location2 - location1;
            if (MathTools.Equals(len, 0.0, 1e-9))
            {
                // With a zero span the result is a new RebarPoint3D built from value1, not value1
                // itself.
                return new RebarPoint3D(value1);
            }

            double ratio = (location - location1) / len;

            RebarPoint3D interpolated = new RebarPoint3D();
            interpolated.X = value1.X + (value2.X - value1.X) * ratio;
            interpolated.Y = value1.Y + (value2.Y - value1.Y) * ratio;
            interpolated.Z = value1.Z + (value2.Z - value1.Z) * ratio;

            return interpolated;
        }

        /// <summary>
        /// A rebar-point version of the interpolation above.
        /// </summary>
        internal static IRebarPoint3D LinearInterpolationPoint3D(IRebarPoint3D value1, IRebarPoint3D value2, double location1, double location2, double location)
        {
            double len = location2 - location1;
            if (MathTools.Equals(len, 0.0, 1e-9))
            {
                // With a zero span the result is value1.CreateCopy(), keeping whatever that copy
                // carries over.
                return value1.CreateCopy();
            }

            double ratio = (location - location1) / len;

            RebarPoint3D interpolated = new RebarPoint3D();
            interpolated.X = value1.X + (value2.X - value1.X) * ratio;
            interpolated.Y = value1.Y + (value2.Y - value1.Y) * ratio;
            interpolated.Z = value1.Z + (value2.Z - value1.Z) * ratio;
            // An interpolated point has its RelativePosition reset to 0 instead of inheriting it
            // from either end point.
            interpolated.RelativePosition = 0.0;

            return interpolated;
        }

        /// <summary>
        /// Get global relative position on path parent element (IRebarParentElementPoint3D, IRebarParentElemenPolyline3D, IRebarParentElementMember1D or ReDesignMember)
        /// </summary>
        /// <param name="rebarParentElement">rebar parent element</param>
        /// <param name="itemIndex">index of item, can be >=0</param>
        /// <param name="relativePositionOnItem">relative position on item 0 ... start, 1 ... end</param>
        /// <param name="relativePositionAlongPath">returned relative position along path</param>
        /// <returns>True iff relative position computed.</returns>
        public static bool GetRelativePositionAlongPath(IRebarParentElementBase rebarParentElement, int itemIndex, double relativePositionOnItem, out double relativePositionAlongPath)
        {
            // A point parent has no path to walk, so itemIndex is ignored and the position on the
            // item is returned as is.
            if (rebarParentElement is IRebarParentElementPoint3D)
            {
                relativePositionAlongPath = relativePositionOnItem;
                return true;
            }

            // Polyline and member parents are cast to their parent objects and passed to the
            // matching overloads. The checks run in this order, so a parent that implements more
            // than one of these interfaces takes the first match.
            if (rebarParentElement is IRebarParentElementPolyline3D)
            {
                return Reinforcement3DOperations.GetRelativePositionAlongPath(rebarParentElement.GetParentObject() as IPolyLine3D, itemIndex, relativePositionOnItem, out relativePositionAlongPath);
            }

            if (rebarParentElement is IRebarParentElementMember1D)
            {
                return Reinforcement3DOperations.GetRelativePositionAlongPath(rebarParentElement.GetParentObject() as IMember1D, itemIndex, relativePositionOnItem, out relativePositionAlongPath);
            }

            if (rebarParentElement is IRebarParentElementDesignMember)
            {
                return Reinforcement3DOperations.GetRelativePositionAlongPath(rebarParentElement as IRebarParentElementDesignMember, itemIndex, relativePositionOnItem, out relativePositionAlongPath);
            }

            // A parent of any other kind throws instead of returning false.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Get global relative position on path IRebarParentElementDesignMember
        /// </summary>
        /// <param name="path">path - multiple member 1D</param>
        /// <param name="itemIndex">index of item, can be >=0</param>
        /// <param name="relativePositionOnItem">relative position on item, 0 ... start, 1 ... end</param>
        /// <param name="relativePositionAlongPath">relative position along rebar parent element</param>
        /// <returns>True iff relative position computed.</returns>
        public static bool GetRelativePositionAlongPath(IRebarParentElementDesignMember path, int itemIndex, double relativePositionOnItem, out double relativePositionAlongPath)
        {
            // Every false return leaves the result at 0.
            relativePositionAlongPath = 0;

            int count = path.GetItemCount();
            // An itemIndex outside 0 to count - 1 returns false.
            if (itemIndex < 0 || itemIndex >= count)
            {
                return false;
            }

            // The total comes from path.GetLength(), not from summing the item lengths. A zero
            // total returns false to avoid dividing by zero.
            double length = path.GetLength();
            if (MathTools.Equals(length, 0.0, 1e-9))
            {
                return false;
            }

            double actualLength = 0.0;
            for (int i = 0; i < itemIndex; ++i)
            {
                actualLength += path.GetItemLength(i);
            }

            double actualItemLength = path.GetItemLength(itemIndex);

            // The item lengths before itemIndex are added, then the fraction of the current item,
            // and the sum is divided by the total. For example, items of length 2, 3 and 5,
            // itemIndex 1 and relativePositionOnItem 0.5 give (2 + 1.5) / 10 = 0.35.
            relativePositionAlongPath = (actualLength + actualItemLength * relativePositionOnItem) / length;
            return true;
        }
    }
}
