/*
 * Models a two-dimensional line support as a row of spring-connected node pairs tied into each
 * member part's plate mesh. For every member part touched by the support, a mesh node spacing is
 * worked out and cached in supportOffsets; that spacing sets the station interval along the
 * contact line. At each station a support node (top) and a contact node (bot) are added. The two
 * are joined by stiffnesses scaled by material strength, thickness and interval, and the contact
 * node is spread onto the surrounding mesh nodes through an RBE3 element weighted by a
 * FreeLoadMapper.
 */
using SyneLin.DRDesign;
using AnalysisModel;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using Singletons;
using media = System.Windows; // avoid collision with System.Drawing.Point
using System;
using System.Linq;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{

        /// <summary>
        /// supportOffsets is shared across calls and keyed either by member part or by connection
        /// segment, so spacing found once is reused. supportNodes selects between applying the
        /// support to a single node and to a node list, and isPlastic disables the buffer option.
        /// </summary>
        private void DispatchSupportLoads(
         Support support, 
         IList<int> supportNodes,
         IDictionary<object, double> supportOffsets,
         bool isPlastic)
        {
            // New node ids continue from the current highest point id and are handed out in pairs,
            // top then bot, for every station that gets created.
            var lastPointId = analysisModel.Points.Max(p => p.Id);
            // Counts connection lines processed across all member parts and is passed to the
            // support application so each line forms its own group.
            int supportGroup = 0;
            var sup2D = support as LineSupport2D;
            if (sup2D == null)
                return;
            sup2D.Validate(nonConformities);
            // Maps each member part to the connection lines where the support touches it; a null
            // result means nothing to attach.
            var d = sup2D.Geometry.GetConnectionLineSegmentsPerMembers(drModel.Model2D);
            if (d == null)
                return;

            MeshInput2D meshInput;
            double connectionDepth = 0d;
            ISegment2D segment2d = null;
            media.Point contactPoint = default(media.Point);
            double segmentOffset = 0d;

			foreach (var pair in d)
            {
                var memberPart = pair.Key;
                // Member parts without mesh results are skipped, since there are no nodes to
                // distribute forces onto.
                if (!MemberPartResults.TryGetValue(memberPart, out meshInput))
                    continue;

                // One mapper per member part is reused for every connection line of that part and
                // cleared after its lines are done.
                var loadMapper = new FreeLoadMapper(meshInput.Nodes, meshInput.Elements, 2);
                foreach (var conLine in pair.Value)
                {
                    double maxDistance = double.PositiveInfinity;
                    // A connection line without its own segment uses the member part's whole
                    // outline and openings to estimate node spacing, cached under the member part.
                    if (conLine.Segment == null)
                    {
                        // TryGetValue overwrites maxDistance on a miss, so it is reset to infinity
                        // before taking minimums.
                        if (!supportOffsets.TryGetValue(memberPart, out maxDistance))
                        {
                            maxDistance = double.PositiveInfinity;
                            var offsetPolyLine = new List<IPolyLine2D>();
                            offsetPolyLine.Add(memberPart.Geometry.Outline);
                            var holes = memberPart.Geometry.Openings;
                            if (holes?.Count > 0)
                            {
                                offsetPolyLine.AddRange(memberPart.Geometry.Openings);
                            }

                            foreach (var polyLine in offsetPolyLine)
                            {
                                // The spacing is the shortest gap between consecutive mesh nodes
                                // on any boundary segment, e.g. nodes at x = 0, 10 and 25 give
                                // gaps 10 and 15, so 10.
                                foreach (ISegment2D segment in polyLine.Segments)
                                {
                                    var nodes = meshInput.Mesh.GetNodesOnSegment(segment);
                                    if (nodes.Count > 0)
                                    {
                                        var previous = nodes[0];
                                        for (var i = 1; i < nodes.Count; i++)
                                        {
                                            var current = nodes[i];
                                            maxDistance = Math.Min(maxDistance, previous.DistanceTo(current));
                                            previous = current;
                                        }
                                    }
                                }
                            }

                            // With no boundary segment carrying two or more nodes, fall back to
                            // the mean of the mesh element size pair, e.g. (8, 12) gives 10.
                            if (double.IsPositiveInfinity(maxDistance))
                            {
                                var elementSize = meshInput.Mesh.GetElementSize();
                                maxDistance = (elementSize.Item1 + elementSize.Item2) / 2d;
                            }

                            supportOffsets.Add(memberPart, maxDistance);
                        }
                    }
                    else if (!supportOffsets.TryGetValue(conLine.Segment, out maxDistance))
                    {
                        maxDistance = double.PositiveInfinity;
                        var nodes = meshInput.Mesh.GetNodesOnSegment(conLine.Segment);
                        if (nodes.Count > 0)
                        {
                            var previous = nodes[0];
                            for (var i = 1; i < nodes.Count; i++)
                            {
                                var current = nodes[i];
                                maxDistance = Math.Min(maxDistance, previous.DistanceTo(current));
                                previous = current;
                            }
                        }

                        if (double.IsPositiveInfinity(maxDistance))
                        {
                            var elementSize = meshInput.Mesh.GetElementSize();
                            maxDistance = (elementSize.Item1 + elementSize.Item2) / 2d;
                        }

                        // The member part entry is only added when missing, so an earlier value
                        // for the part is kept.
                        if (!supportOffsets.Any(p => p.Key == (object)memberPart))
                        {
                            supportOffsets.Add(memberPart, maxDistance);
                        }
                    }

                    var supportLine = sup2D.Geometry.PolyLine;
                    var supportLineStart = supportLine.StartPoint;
                    var supportLineEnd = supportLine.Segments.Last().EndPoint;
                    IPolyLine2D sketch;
                    // When the connection line spans the whole support line in either direction,
                    // the support's own polyline, possibly curved, is followed; otherwise a
                    // straight line from the connection start to its end is used.
                    if (((supportLineStart - conLine.StartPoint).IsZero() && (supportLineEnd - conLine.EndPoint).IsZero())
                        || ((supportLineStart - conLine.EndPoint).IsZero() && (supportLineEnd - conLine.StartPoint).IsZero()))
                    {
                        sketch = sup2D.Geometry.PolyLine;
                    }
                    else
                    {
                        sketch = new PolyLine2D(1);
                        sketch.StartPoint = new media.Point(conLine.StartPoint.X, conLine.StartPoint.Y);
                        sketch.Segments.Add(new LineSegment2D(conLine.EndPoint));
                    }

                    double length = sketch.Length;
                    // Station spacing along the sketch, derived from the node spacing and the
                    // sketch length.
                    double intervals = ComputeStepLength(2d / 3d, maxDistance, length, 0);
                    // Default stiffness per unit length is material design strength times plate
                    // thickness, used for all three directions unless overridden; e.g. Fd 235 and
                    // thickness 10 give 2350.
                    double force = memberPart.Material.Fd * memberPart.Thickness;
                    double forceX = force;
                    double forceZ = force;
                    bool supportParamBuffer = false;
                    // The first group containing this support may carry a line support parameter
                    // that overrides the force in the main and X directions and enables buffering
                    // for non-plastic analyses.
                    var att = drModel.Model2D.Groups.FirstOrDefault(x => x.Contains(sup2D));
                    if (att != null)
                    {
                        if (att.HasAttribute<ILineSupportParam>())
                        {
                            var tmp = att.GetAttributesOfType<ILineSupportParam>().FirstOrDefault();
                            if (tmp != null)
                            {
                                if (tmp.IsForceOrMoment())
                                    force = tmp.GetForceOrMoment();

                                if (tmp.IsForceOrMomentX())
                                    forceX = tmp.GetForceOrMomentX();

                                if (!isPlastic)
                                    supportParamBuffer = tmp.Get1DSupportParam_BufferSet();
                            }
                        }
                    }

                    // Each station stands for one interval of line, so the per-length values
                    // become per-station values, e.g. 2350 × 25 = 58750.
                    force = force * intervals;
                    forceX = forceX * intervals;
                    forceZ = forceZ * intervals;

                    // Called for connectionDepth, which is later used to offset buffered support
                    // nodes.
                    media.Vector connectionVector = Support2D.Support1DAlignment_ConnectionVector(
                        sup2D, 
                        drModel, 
                        ref connectionDepth);

                    // Stations start at zero and step by intervals while still shorter than the
                    // sketch length within 0.0001.
                    for (var position = 0d; position.IsLesser(length, 0.0001); position += intervals)
                    {
                        // Locates the segment, contact point and in-segment offset at this
                        // station; a negative return means no point was found and the station is
                        // skipped.
                        if (sketch.OffsetThroughPointAndVector(
                            position, false, 0.0001, ref segment2d, ref contactPoint, ref segmentOffset) > -1)
                        {
                            var segmentLength = segment2d.Length(ref contactPoint);
                            // Converts the absolute offset to a relative position on the segment,
                            // guarding against zero-length segments.
                            var segmentPosition = segmentLength.IsZero(0.0001) ? 0d : segmentOffset / segmentLength;

                            var supportPoint = segment2d.PointAtLength(ref contactPoint, segmentPosition);
                            // leftPoint keeps the contact position on the plate, while
                            // supportPoint may be moved off it below.
                            var leftPoint = supportPoint;

                            // For X-direction buffered supports the support node is pushed along
                            // the segment normal, the tangent turned by 90 degrees, so top and bot
                            // do not coincide.
                            if (sup2D.Direction == LoadDirection.X & supportParamBuffer)
                            {
                                media.Vector tangent = segment2d.VectorAt(ref contactPoint, segmentPosition);
                                var contactVector = new media.Vector(tangent.Y, -tangent.X);
                                contactVector.Normalize();

                                double epsilon = -0.00001;
                                while (true)
                                {
                                    media.Point targetPoint = media.Point.Add(supportPoint, media.Vector.Multiply(
                                        media.Vector.Multiply(contactVector, epsilon),
                                        connectionDepth));

                                    if (!supportPoint.IsEqual(targetPoint, false))
                                    {
                                        supportPoint = targetPoint;
                                        break;
                                    }

                                    // If the offset is too small for the points to differ, the
                                    // scale grows tenfold each pass until they separate.
                                    epsilon = epsilon * 10d;
                                }
                            }

                            var top = new Node(supportPoint.X, supportPoint.Y, 0d);
                            var bot = new Node(leftPoint.X, leftPoint.Y, 0d);

                            // Distributes a unit load at the contact point to the mesh nodes
                            // around it; these weights later become the RBE3 independent nodes.
                            IList<ForceInNode> frcIn = loadMapper.ComputeForces(new FreeLoadMapper.PointLoad(bot, 1d), 2, 1e-05);

                            // Nodes and links are created only when the contact point maps onto
                            // the mesh.
                            if (frcIn.Count > 0)
                            {
                                top.Id = ++lastPointId;
                                analysisModel.Points.Add(top);
                                if (supportNodes == null)
                                    ApplySupportToNode(support, top, -1, supportGroup, null);
                                else
                                    ApplySupportToNodes(support, top, supportNodes, supportGroup, null);
                                // X-direction supports act in a local frame from the segment at
                                // the contact point, and bot shares it so the spring directions
                                // line up.
                                if (sup2D.Direction == LoadDirection.X)
                                    top.LocalCoordinateSystem = GetSupportCoordinateSystem(top, segment2d, ref contactPoint, segmentOffset);

                                bot.Id = ++lastPointId;
                                analysisModel.Points.Add(bot);
                                if (sup2D.Direction == LoadDirection.X)
                                    bot.LocalCoordinateSystem = top.LocalCoordinateSystem;

                                double supportConnectionFactor = 1d;
                                // End stations have their stiffness halved, e.g. 58750 becomes
                                // 29375 at position zero or at the sketch end.
                                if (position.IsZero(0.0001) || position.IsEqual(length, 0.0001))
                                {
                                    supportConnectionFactor = 2d;
                                }

                                // Every direction starts essentially rigid at 1e12, then the three
                                // translational and rotational entries below are replaced by the
                                // computed springs.
                                IDictionary<SupportDirrection, double> stiffnesses = new Dictionary<SupportDirrection, double>();
                                foreach (SupportDirrection direction in Enum.GetValues(typeof(SupportDirrection)))
                                {
                                    stiffnesses.Add(direction, 1e+12);
                                }

                                stiffnesses[SupportDirrection.DirX] = force / supportConnectionFactor;
                                stiffnesses[SupportDirrection.DirY] = forceX / supportConnectionFactor;
                                stiffnesses[SupportDirrection.DirRz] = forceZ / supportConnectionFactor;

                                var defSpecialDirections = new Dictionary<SupportDirrection, bool>();
                                foreach (SupportDirrection dir in Enum.GetValues(typeof(SupportDirrection)))
                                {
                                    // Records which directions the support treats specially; the
                                    // symmetric buffer setup consumes this map.
                                    defSpecialDirections[dir] = support.IsSpecialDirection(dir);
                                }

                                // A buffer replaces the plain DirY spring with a buffer link built
                                // from the DirY stiffness, and DirY is cleared from the special
                                // directions before the symmetric buffers are applied.
                                if (supportParamBuffer)
                                {
                                    var bufferFunction = CreateBufferFunction(stiffnesses[SupportDirrection.DirY]);
                                    AddBufferLink(bot.Id, top.Id, bufferFunction);
                                    defSpecialDirections[SupportDirrection.DirY] = false;
                                }

                                ApplySymmetricBuffers(defSpecialDirections, bot.Id, top.Id, stiffnesses);

                                // The contact node is the RBE3 dependent node, so its motion
                                // follows a weighted average of the plate nodes it maps to.
                                IRbe3Advanced rbe3 = new Rbe3Advanced();
                                rbe3.DependentNode = bot.Id;
                                rbe3.Name = ResourceStringTable.ReadString(12298);
                                rbe3.Property = cBushPropertySetter.CreateProperty();
                                cBushPropertySetter.AssignProperty(rbe3 as AnalysisElemBase, rbe3.Id);
                                analysisModel.Rbe3Elements.Add(rbe3);
                                // Records top and bot as a linked pair in the analysis model.
                                analysisModel.LinkedNodes.Add(top.Id, bot.Id);

                                foreach (var forceIn in frcIn)
                                {
                                    rbe3.AddIndependentNode(forceIn.NodeId, forceIn.Value, ResourceStringTable.ReadString(12298));
                                }
                            }
                        }
                    }

                    // Incremented per connection line whether or not any station produced nodes.
                    supportGroup++;
                }

                // Releases the mapper's state for this member part before the next one builds its
                // own.
                loadMapper.Clear();
            }
        }
    }
}
