/*
 * Supplies geometric and bookkeeping helpers for the partial StructuralAnalysisDispatchDRD class.
 * BuildConnectionSegment clips a connection line against a 2D segment that runs parallel or
 * antiparallel to a given direction, and returns the shared piece or null. The nested classes hold
 * per-analysis state, with ElementContainer owning two ReinforcementAnalysisState instances.
 * Several comparers let dictionaries and sorted lists match points, bond keys and int-double pairs
 * within tolerances, treat int pairs as unordered, or keep duplicate depth keys.
 */
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Windows;
using CI;
using CI.Geometry2D;
using AnalysisModel;
using CI.Math;
using MathNet.Numerics;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Overlap is judged by distances measured from lineSegment.StartPt and tested against
        /// factorStart and factorEnd with a 1e-4 tolerance. In both orientations the result keeps
        /// seg2D as parent and seg2DStartPt as parent start point. Example: factorStart 0,
        /// factorEnd 5, seg2DStartPt at distance 2 and seg2D.EndPoint at 7 gives 2 &lt;= 5 and 7
        /// &gt;= 0, so the new segment runs from seg2DStartPt to lineSegment.EndPt, because 7 is
        /// not below 5.
        /// </summary>
        internal static ConnectionLineSegment BuildConnectionSegment(ConnectionLineSegment lineSegment,  Vector vector, double factorStart, double factorEnd, Point seg2DStartPt, ISegment2D seg2D)
        {

            // The direction of seg2D is taken from the passed start point, not from a start point
            // stored on seg2D.
            Vector sP =  Point.Subtract(seg2D.EndPoint, seg2DStartPt); 
            sP.Normalize();
            // Vector is a struct, so normalizing the copy eV leaves the caller's vector unchanged;
            // the dot product of the two unit vectors is the cosine between them.
            Vector eV = vector;
            eV.Normalize();
            double cosineOfAngle = Vector.Multiply(sP, eV);
            // Only directions within 1e-8 of parallel or antiparallel can produce a segment; any
            // other angle falls through to return null.
            if (MathNet.Numerics.Precision.AlmostEqual(cosineOfAngle, 1.0, 1E-8))
            {
                if (cosineOfAngle>0)
                {
                    var v7 = Point.Subtract(seg2DStartPt, lineSegment.StartPt.ToPoint());
                    double startFactor = v7.Length;
                    v7 = Point.Subtract(seg2D.EndPoint, lineSegment.StartPt.ToPoint());
                    double endFactor = v7.Length;
                    if (startFactor.IsLesserOrEqual(factorEnd, 0.0001) && endFactor.IsGreaterOrEqual(factorStart, 0.0001))
                    {
                        // The start is the later of the two starts and the end is the earlier of
                        // the two ends; the end test uses a much tighter tolerance (1e-10) than
                        // the start test.
                        Point st = startFactor.IsLesser(factorStart, 0.0001)? lineSegment.StartPt.ToPoint() : seg2DStartPt;
                        Point en = endFactor.IsLesser(factorEnd, 0.0000000001) ? seg2D.EndPoint : lineSegment.EndPt.ToPoint();
                        var newLineSegment = new ConnectionLineSegment();
                        newLineSegment.SetParentElement(seg2D);
                        newLineSegment.SetParentStartPoint(seg2DStartPt);
                        newLineSegment.SetStartPoint2D(st);
                        newLineSegment.SetEndPoint2D(en);
                        return newLineSegment;
                    }
                }

            }
            else if (MathNet.Numerics.Precision.AlmostEqual(cosineOfAngle, -1, 1e-08))
            {
                // In the antiparallel case seg2D runs backwards along the line, so its end point
                // is the near boundary and its start point the far one, and the two distances are
                // swapped accordingly.
                sP = Point.Subtract(seg2D.EndPoint, lineSegment.StartPt.ToPoint());
                double startFactor = sP.Length;
                sP =  Point.Subtract(seg2DStartPt, lineSegment.StartPt.ToPoint());
                double endFactor = sP.Length;
                if (startFactor.IsLesserOrEqual(factorEnd, 0.0001))
                {
                    if (endFactor.IsGreaterOrEqual(factorStart, 0.0001))
                    {
                        // This is the same clipping as in the parallel branch, but the new segment
                        // starts at seg2D.EndPoint and ends at seg2DStartPt when those lie inside
                        // the range.
                        Point st = startFactor.IsLesser(factorStart, 0.0001) ? lineSegment.StartPt.ToPoint() : seg2D.EndPoint;
                        Point en = endFactor.IsLesser(factorEnd, 1e-10) ? seg2DStartPt : lineSegment.EndPt.ToPoint();
                        var newLineSegment = new ConnectionLineSegment();
                        newLineSegment.SetParentElement(seg2D);
                        newLineSegment.SetParentStartPoint(seg2DStartPt);
                        newLineSegment.SetStartPoint2D(st);
                        newLineSegment.SetEndPoint2D(en);
                        return newLineSegment;
                    }
                }

            }
            return null;
        }
        /// <summary>
        /// Two points are equal when IsEqual accepts them within the tolerance passed to the
        /// constructor, which replaces the field's initial value.
        /// </summary>
        class PointToleranceComparer : IEqualityComparer<System.Windows.Point>
        {
            readonly double tolerance = 1e-09;

            public PointToleranceComparer(double tolerance)
            {
                this.tolerance = tolerance;
            }

            public bool Equals(System.Windows.Point x, System.Windows.Point y)
            {
                return x.IsEqual(y, tolerance);
            }

            public int GetHashCode(System.Windows.Point obj)
            {
                // The hash scales each coordinate by the tolerance, truncates it to int and XORs
                // the two; e.g. tolerance 0.5 and point (1.2, 3.1) give 2 ^ 6 = 4.
                return (int)(obj.X / tolerance) ^ (int)(obj.Y / tolerance);
            }
        }
        class ReinforcementStressInfo
        {
            public ReinforcementData FemElement;
            public double Coordinate;
            public double Offset;
        }
        /// <summary>
        /// Key for looking up ConcreteReinforcementBond objects by steel diagram, concrete diagram
        /// and slip.
        /// </summary>
        class BondKey
        {
            private readonly IMaterialDiagramReinfSteel steel;
            private readonly IMaterialDiagramConcrete concrete;
            private readonly double slip;

            public BondKey(IMaterialDiagramReinfSteel steel, IMaterialDiagramConcrete concrete, double slip)
            {
                this.steel = steel;
                this.concrete = concrete;
                this.slip = slip;
            }

            internal class BondKeyComparer : IEqualityComparer<BondKey>
            {
                public bool Equals(BondKey x, BondKey y)
                {
                    // Diagrams are compared by reference, so two separate diagram objects with
                    // equal content give different keys; slips match when they are within 0.1.
                    if (x.steel != y.steel) return false;
                    if (x.concrete != y.concrete) return false;
                    return (x.slip.AlmostEqual(y.slip, 0.1));
                }

                public int GetHashCode(BondKey obj)
                {
                    // A constant hash puts every key in one bucket, so tolerance-equal slips
                    // always reach Equals; as a result, each lookup scans all stored keys.
                    return 1;
                }
            }
        }
        class ReinforcementAnalysisState
        {
            public double MinDepth;
            public double MaxDepth;
            public double ReferenceDepth;
            public int LayerCount;
            public INetReinforcement NetReinforcement;
            public System.Windows.Vector Shift = new System.Windows.Vector(0, 0);
            public double Scale = 1;
            public IDictionary<IFemElement2D, double> ElementWeights = new Dictionary<IFemElement2D, double>();
            public IDictionary<int, ReinforcementStressInfo> SegmentInfoById = new Dictionary<int, ReinforcementStressInfo>();
            public IDictionary<int, IList<IFemElement2D>> ElementsByLayer = new Dictionary<int, IList<IFemElement2D>>();
            public IDictionary<int, int> LayerIndexById = new Dictionary<int, int>();
            /// <summary>
            /// NonZeroComparer never reports two keys as equal, so Add keeps every entry with a
            /// repeated depth instead of throwing. Lookups by key, such as ContainsKey or the
            /// indexer, cannot find entries, so these lists are read by index or by enumeration.
            /// </summary>
            public SortedList<double, int> ForcesByDepth = new SortedList<double, int>(new NonZeroComparer<double>());
            public SortedList<double, int> StrainsByDepth = new SortedList<double, int>(new NonZeroComparer<double>());
            public IDictionary<int, System.Windows.Point> PointsById = new Dictionary<int, System.Windows.Point>();
            public HashSet<int> VisitedIds = new HashSet<int>();
            /// <summary>
            /// BondKeyComparer lets keys with the same diagrams and nearly equal slip reach the
            /// same bond entry.
            /// </summary>
            public IDictionary<BondKey, ConcreteReinforcementBond> BondsByKey =
                new Dictionary<BondKey, ConcreteReinforcementBond>(new BondKey.BondKeyComparer());
        }
        /// <summary>
        /// Groups material, reinforcement parameters and id-keyed lookups, with separate primary
        /// and secondary analysis states.
        /// </summary>
        class ElementContainer
        {
            public IReinforcementNetParam ReinforcementParam;
            public DRMaterial Material;
            public IDictionary<int, Tuple<double, double, double, double>> RebarGeometryById = new Dictionary<int, Tuple<double, double, double, double>>();
            public IDictionary<int, List<double>> ValuesById = new Dictionary<int, List<double>>();
            public IDictionary<int, IFemElement2D> ElementsById = new Dictionary<int, IFemElement2D>();
            public IDictionary<int, Tuple<IReinforcement2D, int>> ReinforcementById = new Dictionary<int, Tuple<IReinforcement2D, int>>();
            public ReinforcementAnalysisState PrimaryState = new ReinforcementAnalysisState();
            public ReinforcementAnalysisState SecondaryState = new ReinforcementAnalysisState();
        }
        class NonZeroComparer<TKey>
           :
        IComparer<TKey> where TKey : IComparable
        {
            #region IComparer<TKey> Members

            public int Compare(TKey x, TKey y)
            {
                // Equal keys return 1 instead of 0, which lets a SortedList hold duplicate keys.
                int result = x.CompareTo(y);
                if (result == 0)
                    return 1;   // Handle equality as beeing greater
                else
                    return result;
            }

            #endregion
        }
        /// <summary>
        /// Orders doubles by plain CompareTo, with no tolerance applied.
        /// </summary>
        class ToleranceDoubleComparer : IComparer<double>
        {
            public int Compare(double x, double y)
            {
                return x.CompareTo(y);
            }
        }
        class UnorderedIntPairComparer : IEqualityComparer<Tuple<int, int>>
        {
            #region IEqualityComparer implementation
            public bool Equals(Tuple<int, int> x, Tuple<int, int> y)
            {
                // (a, b) and (b, a) count as the same pair.
                if (x.Item1 == y.Item1 && x.Item2 == y.Item2)
                    return true;
                if (x.Item1 == y.Item2 && x.Item2 == y.Item1)
                    return true;

                return false;
            }
            public int GetHashCode(Tuple<int, int> obj)
            {
                // XOR is symmetric, so both orders hash alike; e.g. (3, 5) and (5, 3) both give 6,
                // and any pair (a, a) gives 0.
                return obj.Item1 ^ obj.Item2;
            }
            #endregion
        }
        internal class IntDoubleTupleComparer : IEqualityComparer<Tuple<int, double>>
        {
            #region IEqualityComparer implementation
            public bool Equals(Tuple<int, double> x, Tuple<int, double> y)
            {
                // Pairs match when the ints are equal and the doubles lie within 1e-6 of each
                // other.
                if (x.Item1 != y.Item1) return false;
                return x.Item2.AlmostEqual(y.Item2, 1e-6);
            }

            public int GetHashCode(Tuple<int, double> obj)
            {
                // Only the int is hashed, so pairs whose doubles are tolerance-equal always share
                // a bucket.
                return obj.Item1;
            }
            #endregion
        }
    }
}
