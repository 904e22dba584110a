/*
 * Turns a two-dimensional line support into supports on individual mesh nodes of the analysis
 * model. For each member part along the support that has analysis results, every connection
 * segment is sampled at a spacing derived from the smallest gap between neighbouring mesh nodes. A
 * load mapper spreads a unit point load at each sample onto the mesh, and each mesh node that
 * takes a share receives the support. ComputeStepLength turns a target spacing into a whole number
 * of equal steps. Node-gap lengths are cached in the caller's dictionary, and a set local to each
 * call keeps a node from being supported twice.
 */
using AnalysisModel;

using AnalysisModelCreator;

using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;

using SyneLin.DRDesign;

using Singletons;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Returns early when drs is not a LineSupport2D or the geometry yields no segment map.
        /// calcModelLengths is read and extended across calls, keyed by member part or by
        /// connection shape. loadcaseIds is passed through to ApplySupportToNodes unchanged.
        /// </summary>
        private void ApplyLineSupportReactions(Support drs, IList<int> loadcaseIds, IDictionary<object, double> calcModelLengths, bool propagateSupport)
        {
            analysisModel.NodeIc.Max(p => p.Id);
            int count = 0;
            var lineSupport = drs as LineSupport2D;
            if (lineSupport == null) { return; }
            bool isEccentricity = lineSupport.IsEccentricity(nonConformities);

            // Pairs each MemberPart2D touched by the support with the ConnectionLineSegment items
            // along it; null means there is nothing to support.
            var mapConnConnDRD = lineSupport.Geometry.GetSegmentKeysOfConcNodes(drModel.Model);
            if (mapConnConnDRD == null) { return; }

            // Shared by every member part and segment of this support, so a node reached by
            // several samples is supported once, by the first sample that reaches it.
            HashSet<int> supportedCNodes = new HashSet<int>();

            using (var elemDRSegs = mapConnConnDRD.GetEnumerator())
            {
                while (elemDRSegs.MoveNext())
                {
                    var concNLPair = elemDRSegs.Current;
                    MemberPart2D memberDRC = concNLPair.Key;
                    // Member parts without an entry in MemberPartResults are skipped; the entry
                    // supplies the bar, beam data and mesh used below.
                    if (MemberPartResults.TryGetValue(memberDRC, out var amK2MD))
                    {
                        // One mapper per member part, reused for every sample on its segments.
                        var strSpacePrimMData = new FreeLoadMapper(amK2MD.Bar, amK2MD.BeamL, 2);

                        using (IEnumerator<ConnectionLineSegment> connVecItk = concNLPair.Value.GetEnumerator())
                        {
                            while (connVecItk.MoveNext())
                            {
                                ConnectionLineSegment connectionSeg = connVecItk.Current;
                                // Stays double.MaxValue when no mesh nodes lie on the scanned
                                // segments. ComputeStepLength then yields one step covering the
                                // whole part: for a part 1.5 long, floor(1.5 / huge) = 0, raised
                                // to 1, gives a step of 1.5, so only the sample at distance 0 is
                                // taken.
                                double calcLength = double.MaxValue;

                                // Without a connection shape, the spacing comes from the whole
                                // region boundary, outline plus any openings, and is cached under
                                // the member part. With a shape, only nodes on that shape are
                                // scanned.
                                if (connectionSeg.ConnectionShape == null)
                                {
                                    if (!calcModelLengths.TryGetValue(memberDRC, out calcLength))
                                    {
                                        calcLength = double.MaxValue;
                                        List<IPolyLine2D> sectPolyParts = new List<IPolyLine2D>();
                                        sectPolyParts.Add(memberDRC.Region.Outline);
                                        IList<IPolyLine2D> openings = memberDRC.Region.Openings;
                                        if (openings != null && openings.Count > 0)
                                            sectPolyParts.AddRange(memberDRC.Region.Openings);
                                        foreach (IPolyLine2D sectPolyPart in sectPolyParts)
                                        {
                                            foreach (ISegment2D cNSegment in sectPolyPart.Segments)
                                            {
                                                IList<Node> allNodesOnSect = amK2MD.Mesh.GetNodesOnSegment(cNSegment);
                                                if (allNodesOnSect.Count > 0)
                                                {
                                                    Node n1 = allNodesOnSect[0];
                                                    int i = 1;
                                                    while (i < allNodesOnSect.Count)
                                                    {
                                                        Node n2 = allNodesOnSect[i];
                                                        // Only neighbouring nodes in the returned order are
                                                        // compared, so calcLength ends as the smallest gap:
                                                        // lengths 0.25 and 0.35 give 0.25. A segment with a
                                                        // single node leaves it unchanged.
                                                        double l = n1.GetCalcModelLength(n2);
                                                        calcLength = Math.Min(calcLength, l);
                                                        n1 = n2;
                                                        ++i;
                                                    }
                                                }
                                            }
                                        }
                                        // Reached only after the lookup for this same key failed,
                                        // so Add does not meet a duplicate key.
                                        calcModelLengths.Add(memberDRC, calcLength);
                                    }
                                }
                                else if (!calcModelLengths.TryGetValue(connectionSeg.ConnectionShape, out calcLength))
                                {
                                    calcLength = double.MaxValue;

                                    IList<Node> allNodesOnSect = amK2MD.Mesh.GetNodesOnSegment(connectionSeg.ConnectionShape);
                                    if (allNodesOnSect.Count > 0)
                                    {
                                        Node n1 = allNodesOnSect[0];
                                        int j = 1;
                                        while (j < allNodesOnSect.Count)
                                        {
                                            Node n2 = allNodesOnSect[j];
                                            double l = n1.GetCalcModelLength(n2);
                                            calcLength = Math.Min(calcLength, l);
                                            n1 = n2;
                                            ++j;
                                        }
                                    }
                                    // The result is recorded under the member part key only when
                                    // that key is absent, leaving any existing member-wide value
                                    // in place. Nothing is stored under the shape key here.
                                    if (!calcModelLengths.Any(p => p.Key == memberDRC))
                                    {
                                        calcModelLengths.Add(memberDRC, calcLength);
                                    }
                                }

                                IPolyLine2D lengthWantedPolyL = lineSupport.Geometry.PolyLine;
                                Point supportStart = lineSupport.Geometry.PolyLine.StartPoint;
                                Point supportEnd = lineSupport.Geometry.PolyLine.Segments.Last().EndPoint;
                                // Point equality is exact and accepts either orientation. A
                                // connection segment spanning the whole support samples the full
                                // polyline, bends included.
                                if ((supportStart == connectionSeg.StartPoint && supportEnd == connectionSeg.EndPoint) || (supportStart == connectionSeg.EndPoint && supportEnd == connectionSeg.StartPoint))
                                {
                                    lengthWantedPolyL = lineSupport.Geometry.PolyLine;
                                }
                                else
                                {
                                    // Otherwise a one-segment straight polyline between the
                                    // connection segment's endpoints is sampled.
                                    lengthWantedPolyL = new PolyLine2D(1);
                                    lengthWantedPolyL.StartPoint = connectionSeg.StartPoint;
                                    lengthWantedPolyL.Segments.Add(new LineSegment2D(connectionSeg.EndPoint));
                                }

                                double partL = lengthWantedPolyL.Length;

                                // With j = 0 no parity is forced. For calcLength 0.6 and partL 1.0
                                // the target is 0.4; floor(1.0 / 0.4) = 2 steps, so step = 0.5.
                                double step = ComputeStepLength(2.0 / 3.0, calcLength, partL, 0);

                                double bc_stiff = memberDRC.CrossSection.Thickness * memberDRC.E;
                                double bc_rot = bc_stiff;
                                bool isRigid = false;
                                Model2DGroup model2DGroup = drModel.Model.Model2DGroups.FirstOrDefault(p => p.Contains(lineSupport));
                                if (model2DGroup != null)
                                {
                                    if (model2DGroup.HasAttribute<ILineSupportParam>())
                                    {
                                        var linSupportAttr = model2DGroup.GetAttributesOfType<ILineSupportParam>().FirstOrDefault();
                                        if (linSupportAttr != null)
                                        {
                                            if (linSupportAttr.IsMstiffnesOrRotStiffValid())
                                            {
                                                bc_stiff = linSupportAttr.MStiffness;
                                            }

                                            if (linSupportAttr.IsMrotStiffValid())
                                            {
                                                bc_rot = linSupportAttr.MRotStiffness;
                                            }
                                            if (!propagateSupport)
                                            {
                                                isRigid = linSupportAttr.Isridig;
                                            }
                                        }
                                    }

                                }
                                bc_stiff *= step;
                                bc_rot *= step;

#pragma warning disable HAA0601 // Accessing a local variable causes a hidden heap allocation
                                Vector sectPlaneNormal = lineSupport.Normal(drModel, out double memberRot);
#pragma warning restore HAA0601 // Accessing a local variable causes a hidden heap allocation

                                // Stops once segRun is no longer smaller than partL within 0.0001,
                                // so the far end is not sampled. A part 1.0 long with step 0.5
                                // samples 0 and 0.5; a step equal to partL samples only 0.
                                for (double segRun = 0.0; segRun.IsLesser(partL, 0.0001); segRun += step)
                                {
                                    int bnptsret;
                                    ISegment2D baseBnSement;
                                    Point bnPoint;
                                    double bnParam;
                                    // A negative return means the distance falls on no finite
                                    // segment, and that sample is skipped.
                                    bnptsret = lengthWantedPolyL.GetFiniteSegmentAt(segRun, false, 0.0001, out baseBnSement, out bnPoint, out bnParam);
                                    if (bnptsret > -1)
                                    {
                                        var bnLenSeg = baseBnSement.GetLength(ref bnPoint);
                                        // bnParam is turned into a relative position on the
                                        // segment, so bnParam 0.3 on a segment 1.2 long gives
                                        // 0.25. For a segment of zero length within 0.0001, 0 is
                                        // used to avoid dividing by zero.
                                        var bnactualParam = bnLenSeg.IsZero(0.0001) ? 0 : (bnParam / bnLenSeg);
                                        Point actLoadCoord = baseBnSement.GetPointOnSegment(ref bnPoint, bnactualParam);
                                        Point nodeCoord = actLoadCoord;

                                        if (lineSupport.LoadDirection == LoadDirection.X && isRigid)
                                        {
                                            Vector tangent = baseBnSement.GetTangentOnSegment(ref bnPoint, bnactualParam);
                                            Vector offset = new Vector(tangent.Y, -tangent.X);
                                            offset.Normalize();
                                            offset = Vector.Multiply(offset, -1e-5 * memberRot);
                                            actLoadCoord = Point.Add(actLoadCoord, offset);
                                        }

                                        // The sample becomes a node at z = 0 in the plane of the
                                        // member part.
                                        Node loadNode = new Node(nodeCoord.X, nodeCoord.Y, 0.0);

                                        // A unit point load at the sample is spread over this
                                        // member part's mesh. Each returned ForceInNode names a
                                        // mesh node that takes a share, and those nodes are the
                                        // ones supported.
                                        IList<ForceInNode> forceInNodes = strSpacePrimMData.ComputeForces(new FreeLoadMapper.PointLoad(loadNode, 1), 2, 1e-5);
                                        if (forceInNodes.Count > 0)
                                        {
                                            foreach (var o in forceInNodes)
                                            {
                                                if (supportedCNodes.Contains(o.NodeId))
                                                    continue;

                                                Node concNode = analysisModel.NodeIc.FirstOrDefault(p => p.Id == o.NodeId) as Node;
                                                // count is the index of the current connection
                                                // segment within this call.
                                                ApplySupportToNodes(drs, concNode, loadcaseIds, count, null);
                                                supportedCNodes.Add(o.NodeId);
                                            }
                                        }
                                    }
                                }
                                // Advances once per connection segment, but only for member parts
                                // found in MemberPartResults; segments of skipped parts do not
                                // advance it.
                                ++count;
                            }
                        }
                        // Called after every segment of the member part has been sampled.
                        strSpacePrimMData.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Divides length clen into a whole number of equal steps close to k * maxSupport. j
        /// selects parity: 1 forces an odd count, 2 an even count, and any other value keeps the
        /// floored count.
        /// </summary>
        private double ComputeStepLength(double k, double maxSupport, double clen, int j)
        {
#pragma warning disable HAA0301 // Closure Allocation Source
#pragma warning disable HAA0101 // Array allocation for params parameter
			double loadSeg = k * maxSupport;
#pragma warning restore HAA0101 // Array allocation for params parameter
#pragma warning restore HAA0301 // Closure Allocation Source
			// When clen is at or below 1e-4, or the target is within 1e-4 of zero, the raw target
			// k * maxSupport is returned unchanged.
			if (clen.IsGreater(0, 1.0e-4))
            {
                if (!loadSeg.IsZero(1.0e-4))
                {
                    // Flooring keeps each step at least as long as the target: clen 1.0 with
                    // target 0.4 gives 2 steps of 0.5.
                    double nLoadSeg = Math.Floor(clen / loadSeg);
                    switch (j)
                    {
                        case 1: // odd
                            {
                                // For example, 2 steps become 3 when j is 1, shrinking each step
                                // from 0.5 to about 0.333 for clen 1.0.
                                if (nLoadSeg % 2 == 0)
                                    nLoadSeg++;
                                break;
                            }
                        case 2: // even
                            {
                                // For example, 3 steps become 4 when j is 2.
                                if (nLoadSeg % 2 != 0)
                                    nLoadSeg++;
                                break;
                            }
                    }
                    // A clen shorter than the target floors to 0 steps; raising the count to 1
                    // makes the step equal to the whole clen.
                    nLoadSeg = Math.Max(nLoadSeg, 1);
                    loadSeg = clen / nLoadSeg;
                }
            }
            return loadSeg;
        }
    }
}
