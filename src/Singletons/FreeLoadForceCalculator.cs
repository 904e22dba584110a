/*
 * Spreads point loads and segment loads over the nodes of a set of finite elements, using an
 * AnalysisFreeLoad3D model that is built once from the load points and elements. The four narrower
 * GetForces overloads forward to the combined overload and pass null for the kind of load they
 * lack. For each load, the combined overload feeds it to the model, reads back per-node values,
 * merges them by node id and clears the model's point list. After all loads, each of the three
 * components is divided by its sum over the nodes. Dispose releases the model once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using AnalysisModel;
using WelmeVan;

namespace Singletons
{
    internal sealed class FreeLoadForceCalculator : IDisposable
    {
        /// <summary>
        /// Owned by this instance: it is created in the constructor and disposed in Dispose(bool).
        /// </summary>
        private readonly AnalysisFreeLoad3D m_model;
        private bool m_isDisposed;
        /// <summary>
        /// GetForces locks on this, so one call's add, read and clear sequence on the shared model
        /// cannot interleave with another call's.
        /// </summary>
        private readonly object m_disposeLock = new object();

        /// <summary>
        /// allowMultiThread is passed here when the model is built and is passed again on each
        /// GetForces call.
        /// </summary>
        public FreeLoadForceCalculator(IList<IPoint3D> loadPoints, IList<IFemElement3D> loadElements, int allowMultiThread)
        {
            m_model = new AnalysisFreeLoad3D(loadPoints,loadElements , allowMultiThread);
        }

        /// <summary>
        /// Returns interpolated nodal forces for a given force at a global point.
        /// </summary>
        /// <param name="nodeWithForce">Force in global coordinate system at a global point.</param>
        /// <param name="allowMultiThread">Whether to use multiple threads.</param>
        /// <param name="precision">Required precision.</param>
        public IList<ForceInNode> GetForces(PointValue nodeWithForce, int allowMultiThread, double precision)
        {
            // Wraps the single point load in a one-item list so the combined overload handles it.
            var points = new List<PointValue>();
            points.Add(nodeWithForce);
            return GetForces(points, null, allowMultiThread, precision);
        }

        public IList<ForceInNode> GetForces(IList<PointValue> nodesWithForces, int allowMultiThread, double precision)
        {
            return GetForces(nodesWithForces, null, allowMultiThread, precision);
        }

        public IList<ForceInNode> GetForces(PointPairValue segmentWithForces, int allowMultiThread, double precision)
        {
            // Wraps the single segment in a one-item list; nodesWithForces is passed as null so
            // only the segment branch runs.
            var segments = new List<PointPairValue>();
            segments.Add(segmentWithForces);
            return GetForces(null, segments, allowMultiThread, precision);
        }

        public IList<ForceInNode> GetForces(IList<PointPairValue> segmentsWithForces, int allowMultiThread, double precision)
        {
            return GetForces(null, segmentsWithForces, allowMultiThread, precision);
        }

        /// <summary>
        /// Returns interpolated nodal forces for given forces at global points and along segments.
        /// </summary>
        /// <param name="nodesWithForces">Forces in global coordinate system at global points.</param>
        /// <param name="segmentsWithForces">Forces in global coordinate system along segments.</param>
        /// <param name="allowMultiThread">Whether to use multiple threads.</param>
        /// <param name="precision">Required precision.</param>
        public IList<ForceInNode> GetForces(IList<PointValue> nodesWithForces, IList<PointPairValue> segmentsWithForces,
            int allowMultiThread, double precision)
        {
            var ret = new List<ForceInNode>();
            lock (m_disposeLock)
            {
                try
                {
                    // Per-component sums, filled only after all loads are merged and then used to
                    // normalise the result.
                    double total2 = 0;
                    double total1 = 0;
                    double total0 = 0;
                    if (nodesWithForces != null)
                    {
                        foreach(var forceInGlobal in nodesWithForces)
                        {
                            // A nonzero status makes the whole call return null rather than the
                            // nodes merged so far; the finally block still clears the model.
                            var status = m_model.TryGetRepresentationPoints(forceInGlobal.Point, forceInGlobal.Value, allowMultiThread);
                            if(status != 0)
                                return null;
                            // create forces in nodes
                            var forces = m_model.GetValuesInNodesToPoint(allowMultiThread, precision).Select(n => n.Clone() as ForceInNode).ToList();
                            // The values are cloned in the line above, so the summing in
                            // MergeForces changes copies and not the objects the model returned.
                            MergeForces(ret, forces, precision);
                            // Clears the point list after each load, so the next load's node
                            // values do not include this one.
                            m_model.ClearPointListToRepresentingPoints(allowMultiThread);
                        }
                    }

                    if (segmentsWithForces != null)
                    {
                        foreach (var segmentForce in segmentsWithForces)
                        {
                            // Passes the segment's end points and its value at each end to the
                            // model; failure is handled as for point loads.
                            var status = m_model.AddSegmentToPointListWithElements(segmentForce.Point1, segmentForce.Point2, segmentForce.Value1, segmentForce.Value2, allowMultiThread);
                            if (status != 0)
                                return null;
                            // create forces in nodes
                            var forces = m_model.GetValuesInNodesToPoint(allowMultiThread, precision).Select(n => n.Clone() as ForceInNode).ToList();
                            MergeForces(ret, forces, precision);
                            m_model.ClearPointListToRepresentingPoints(allowMultiThread);
                        }
                    }
                    // Turns each component into per-node shares of its total. For example, Value0
                    // of 3 and 1 on two nodes sums to 4 and becomes 0.75 and 0.25. A component
                    // whose sum is within 1e-9 of zero is left unscaled.
                    total2 = ret.Sum(n => n.Values.Value2);
                    total1 = ret.Sum(n => n.Values.Value1);
                    total0 = ret.Sum(n => n.Values.Value0);
                    if (!(Math.Abs(total2) < 1e-9))
                    {
                        ret.ForEach(n => n.Values.Value2 = n.Values.Value2 / total2);
                    }
                    if (!(Math.Abs(total1) < 1e-9))
                    {
                        ret.ForEach(n => n.Values.Value1 = n.Values.Value1 / total1);
                    }
                    if (!(Math.Abs(total0) < 1e-9))
                    {
                        ret.ForEach(n => n.Values.Value0 = n.Values.Value0 / total0);
                    }
                    // The finally block clears the model even after this return, after an early
                    // null return or after an exception.
                    return ret;
                }
                finally
                {
                    // clean model
                    m_model.ClearPointListToRepresentingPoints(allowMultiThread);
                }
            }
        }

        public void Dispose()
        {
            // SuppressFinalize runs after the model has been disposed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the model is disposed at most once.
            if (m_isDisposed)
                return;

            if (disposing)
            {
                try
                {
                    m_model.Dispose();
                }
                finally
                {
                    // Set in finally, so the instance counts as disposed even if the model's
                    // Dispose throws.
                    m_isDisposed = true;
                }
            }
        }

        // Adds new forces to already existing one
        private void MergeForces(List<ForceInNode> existingForcesInNodes, List<ForceInNode> newForcesInNodes, double precision)
        {
            // Merges new node values into the running list in place.
            foreach (var forceInNode in newForcesInNodes)
            {
                // A node is kept only if at least one component reaches precision in magnitude.
                // With precision 1e-6, values (0, 5e-7, 0) are dropped entirely.
                if (Math.Abs(forceInNode.Values.Value2) >= precision
                || Math.Abs(forceInNode.Values.Value1) >= precision
                || Math.Abs(forceInNode.Values.Value0) >= precision)
                {
                    // A linear search by NodeId, so values for the same node are summed component
                    // by component, including duplicates within one batch.
                    var forceInExistingNode = existingForcesInNodes.FirstOrDefault(n => n.NodeId == forceInNode.NodeId);
                    if (forceInExistingNode != null)
                    {
                        forceInExistingNode.Values.Value0 = forceInExistingNode.Values.Value0 + forceInNode.Values.Value0;
                        forceInExistingNode.Values.Value1 = forceInExistingNode.Values.Value1 + forceInNode.Values.Value1;
                        forceInExistingNode.Values.Value2 = forceInExistingNode.Values.Value2 + forceInNode.Values.Value2;
                    }
                    else
                    {
                        // The new object itself is added, so later merges change this clone in
                        // place.
                        existingForcesInNodes.Add(forceInNode);
                    }
                }
            }
        }
        /// <summary>
        /// Represents forces in a global coordinate system at points. These forces will be interpolated to forces in nodes later.
        /// </summary>
        internal sealed class PointValue
        {
            /// <summary>
            /// An immutable pair of a global point and the scalar load acting there.
            /// </summary>
            private readonly IPoint3D m_point;
            private readonly double m_value;

            /// <summary>
            /// Gets point
            /// </summary>
            public IPoint3D Point => m_point;

            /// <summary>
            /// Gets force in a global coordinate system
            /// </summary>
            public double Value => m_value;

            /// <summary>
            /// Creates new instance
            /// </summary>
            public PointValue(IPoint3D point, double value)
            {
                this.m_point = point;
                this.m_value = value;
            }
        }

        /// <summary>
        /// An immutable segment with a load value at each end. Point1 goes with Value1 and Point2
        /// with Value2 when they are passed to the model.
        /// </summary>
        internal sealed class PointPairValue
        {
            private readonly IPoint3D m_point1;
            private readonly IPoint3D m_point2;
            private readonly double m_value1;
            private readonly double m_value2;

            /// <summary>
            /// Gets point
            /// </summary>
            public IPoint3D Point1 => m_point1;
            public IPoint3D Point2 => m_point2;
            public double Value1 => m_value1;
            public double Value2 => m_value2;

            /// <summary>
            /// Creates new instance
            /// </summary>
            public PointPairValue(IPoint3D point1, IPoint3D point2, double value1, double value2)
            {
                // The assignment order here has no effect; each field is set once from its
                // matching argument.
                this.m_point1 = point1;
                this.m_value1 = value1;
                this.m_point2 = point2;
                this.m_value2 = value2;
            }
        }
    }
}
