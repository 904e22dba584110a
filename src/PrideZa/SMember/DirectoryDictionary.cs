/*
 * Builds coloured 3D result meshes for the steel members of a template structure and adds them to
 * the scene's data model. ExecuteTask first removes the items it added last time, which it tracks
 * through the caller's cache list. It then picks the NLA or GMNIA results and solver file for one
 * load case and loads them into the analysis model. For each 1D member that has a surface mesh, it
 * builds triangles, per-vertex values, edge lines and cross-section outlines, using
 * TransformSurfaceMesh, GetTransformedShapes and GetDeformedPoint to move geometry by scaled node
 * deformations. Finally it adds copies of the meshes, all sharing one value range.
 */
namespace PrideZa.SMember
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AnalysisModel;
    using CI.DataModel;
    using CI.Geometry3D;
    using CI.GraphicModel.Mesh;
    using GALVENO.Results;
    using GALVENO.StructModel.Structure;
    using SyneLin.Connections.Structure;
    using SyneLin.Presentation.Scene3D;
    using SyneLin.ResultsConnectionPresenter;
    using SyneLin.WsLibCssService;
    using PrideZa.Structure;
    using PrideZa.Structure.Presentation;
    using PrideZa.Structure.Results;

    /// <summary>
    /// Scene builder task with no fields of its own; all state between calls lives in the cache
    /// list the caller passes to ExecuteTask.
    /// </summary>
    internal class DirectoryDictionary : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        public DirectoryDictionary()
        {
        }

        /// <summary>
        /// Rebuilds the result meshes for the current load case. Either it adds one
        /// ResultsOnSurfaceMeshVM per meshed 1D member to target and records each in cache, or it
        /// leaves target without any of its earlier items when a precondition fails.
        /// </summary>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache)
        {
            // Old items are removed before any early return, so a setup that no longer qualifies
            // leaves no stale meshes in the scene.
            if (cache.Count > 0)
            {
                target.RemoveItems(cache);
                cache.Clear();
            }

            // Only template models with steel material are drawn; any other model type or material
            // returns here with the scene already cleared.
            if (source.ModelType != StructureModelType.Template)
            {
                return;
            }

            if (source.MaterialType != MaterialType.Steel)
            {
                return;
            }

            string connectionId;
            PrideZa.Structure.Results.FrameNLAAnalysisResults results;

            // A value type of None means nothing is to be shown.
            if (source.ResultsDrawingSetup.ConcreteDrawingSettings.ValueType == ConcretePresentationValueType.None)
            {
                return;
            }

            // With no extreme selected, the load case comes from the drawing setup; otherwise the
            // extreme load case id is used. The same id keys the solver files and the load results
            // below.
            int load = source.ResultsDrawingSetup.LoadExtreme == ResultsDrawingSetup.LoadExtremeType.None ? setup.DrawingSetup.LoadCaseId : source.ExtremeLoadCaseId;
            // NLA results and solver files are the default. If the key is missing, TryGetValue
            // leaves connectionId null.
            results = source.Results?.CheckResults?.NlaResults;
            source.Results.FemResults.SolverFiles.TryGetValue(load, out connectionId);

            // For GMNIA both the results and the solver file key are replaced, so the pair always
            // comes from the same analysis type.
            if (source.ResultsDrawingSetup.AnalysisType.SolverType == SolverAnalysisType.Gmnia)
            {
                results = source.Results?.CheckResults?.GmniaResults;
                source.Results.FemResults.GmniaSolverFiles.TryGetValue(load, out connectionId);
            }

            if (results == null)
            {
                return;
            }

            // The presentation value type is mapped to a check value type by matching enum names.
            // A name with no counterpart leaves NoCheck, which the switch below maps to the RATIO
            // legend.
            CheckValueType checkValueType = CheckValueType.NoCheck;
            var visibilityType = source.ResultsDrawingSetup.ConcreteDrawingSettings.ValueType;
            if (Enum.TryParse(visibilityType.ToString(), out CheckValueType mode2))
            {
                checkValueType = mode2;
            }

            ResultsOnSurfaceMeshVM.TypeOfLegend typeOfLegend = ResultsOnSurfaceMeshVM.TypeOfLegend.RATIO;
            // Check types not listed here keep the RATIO default set just above.
            switch (checkValueType)
            {
                case CheckValueType.NoCheck:
                case CheckValueType.CapacityRatio:
                case CheckValueType.LoadRatio:
                    typeOfLegend = ResultsOnSurfaceMeshVM.TypeOfLegend.RATIO;
                    break;

                case CheckValueType.Stress:
                case CheckValueType.YieldStrain:
                    typeOfLegend = ResultsOnSurfaceMeshVM.TypeOfLegend.STRESS;
                    break;
                case CheckValueType.PlateTriaxialityRatio:
                    typeOfLegend = ResultsOnSurfaceMeshVM.TypeOfLegend.TRIAXIALITY;
                    break;
            }

            var showDeformedMesh = setup.DrawingSetup.ShowDeformed;
            var model = source.Results.FemResults.AnalysisModel;
            if (model == null)
            {
                return;
            }

            // Results are loaded into the analysis model before the deformation package is read
            // from that same model below.
            model.LoadResults(connectionId);

            visibilityType = source.ResultsDrawingSetup.ConcreteDrawingSettings.ValueType;
            // The four deformation types replace check values with node displacements, and the
            // legend is switched to DEFORM for them.
            bool showDeformationValues = visibilityType == ConcretePresentationValueType.DeformationMagnitude
                || visibilityType == ConcretePresentationValueType.DeformationX
                || visibilityType == ConcretePresentationValueType.DeformationY
                || visibilityType == ConcretePresentationValueType.DeformationZ;

            if (showDeformationValues)
            {
                typeOfLegend = ResultsOnSurfaceMeshVM.TypeOfLegend.DEFORM;
            }

            // The package is created only when either deformation feature is on. Every later use
            // of it sits behind the same condition. The non-short-circuit | evaluates both locals,
            // which has no side effect here.
            SolverK2Files k2FilesPackage = null;
            if (showDeformedMesh | showDeformationValues)
            {
                k2FilesPackage = new SolverK2Files();
                k2FilesPackage.Deserialize(model);
            }

            var structure = source.Model as ISteelStructureModel;

            // When the load case has no results, no meshes are added, but the package is still
            // merged at the end.
            if (results.LoadResults.TryGetValue(load, out ConcreteResults loadResults))
            {
                // These start at the opposite extremes so the first value replaces both. They are
                // not reset per member, so each member's mesh gets the running range so far; the
                // common range applied in the copy loop replaces it later.
                double minValue = double.MaxValue;
                double maxValue = double.MinValue;
                IList<ResultsOnSurfaceMeshVM> meshes = new List<ResultsOnSurfaceMeshVM>();

                // Members are visited per design member. Only 1D members that have an entry in
                // MemberMeshes yield a mesh, tagged with the design member's id.
                foreach (IDesignMemberInSubStructure designMember in structure.Substructure.Geometry.DesignMembers)
                {
                    foreach (IMember1D member1D in designMember.DesignMember.Members.OfType<IMember1D>())
                    {
                        if (results.MemberMeshes.TryGetValue(member1D.Id, out MemberSurfaceMesh memberValueMesh))
                        {
                            // Fresh collections per member: triangles, node positions,
                            // per-triangle vertex values, node deformations, transformations,
                            // outline lines, and the FEM node ids touched per cross-section.
                            IList<IAnalysisElemBase> femElems = new List<IAnalysisElemBase>();
                            IDictionary<int, IPoint3D> newNodes = new Dictionary<int, IPoint3D>();
                            IDictionary<int, ElementValuesBase> meshSurfaces = new Dictionary<int, ElementValuesBase>();
                            IDictionary<int, DeformationVector> deformation = new Dictionary<int, DeformationVector>();
                            IList<TransformationNodes> transformation = new List<TransformationNodes>();
                            IList<ISegment3D> lines = new List<ISegment3D>();
                            IDictionary<int, HashSet<int>> resultsCountsMemberCs = new Dictionary<int, HashSet<int>>();
                            HashSet<int> crossSectionIds = new HashSet<int>();
                            HashSet<int> mapElemCount = null;

                            // Transformations of all cross-sections are flattened into one list
                            // for TransformSurfaceMesh.
                            if (showDeformedMesh)
                            {
                                foreach (KeyValuePair<int, IDictionary<int, TransformationNodes>> xsResult in memberValueMesh.Transformations)
                                {
                                    foreach (var res in xsResult.Value)
                                    {
                                        transformation.Add(res.Value);
                                    }
                                }
                            }

                            // process nodes
                            foreach (IPoint3D point in memberValueMesh.SurfaceMeshes[0].Points)
                            {
                                // Node positions come from the first surface mesh and are keyed by
                                // their model item id. A repeated id would make Add throw.
                                newNodes.Add((point as IModelItem).Id, point);
                            }

                            // Each FEM surface ties one 1D FEM element to an inclusive triangle
                            // range in the surface mesh of one cross-section, and to a result set
                            // index.
                            foreach (KeyValuePair<int, FemSurface> surface in memberValueMesh.FemSurfaces)
                            {
                                FemSurface femSurface = surface.Value;
                                int resultIndex = femSurface.ResultIndex;
                                int femId = femSurface.FemElementId;
                                IFemElement1D femElem = model.Elements1D.FirstOrDefault(e => e.Id == femId);

                                // Deformations are fetched once per FEM end node, taking the first
                                // vector returned. The ContainsKey checks stop elements that share
                                // a node from adding it twice.
                                if (showDeformedMesh | showDeformationValues)
                                {
                                    if (!deformation.ContainsKey(femElem.BeginNodeId))
                                    {
                                        DeformationVector d = k2FilesPackage.GetNodeDeformations(femElem.BeginNodeId)[0];
                                        deformation.Add(femElem.BeginNodeId, d);
                                    }

                                    if (!deformation.ContainsKey(femElem.EndNodeId))
                                    {
                                        DeformationVector d = k2FilesPackage.GetNodeDeformations(femElem.EndNodeId)[0];
                                        deformation.Add(femElem.EndNodeId, d);
                                    }
                                }

                                // process finite elements
                                int memberCsId = femSurface.CrossSectionId;
                                // The cross-section id selects the surface mesh. It is also
                                // recorded so edges can be drawn for it, and the element's end
                                // nodes are grouped under it so section outlines can be drawn at
                                // them later.
                                ISurfaceMesh surfaceMesh = memberValueMesh.SurfaceMeshes[memberCsId];
                                crossSectionIds.Add(memberCsId);
                                if (!resultsCountsMemberCs.TryGetValue(memberCsId, out mapElemCount))
                                {
                                    mapElemCount = new HashSet<int>();
                                    resultsCountsMemberCs.Add(memberCsId, mapElemCount);
                                }

                                mapElemCount.Add(femElem.BeginNodeId);
                                mapElemCount.Add(femElem.EndNodeId);

                                // In deformation mode, vertex values are node displacements rather
                                // than check results, and the result element is not looked up.
                                if (showDeformationValues)
                                {
                                    IDictionary<int, TransformationNodes> csTransformations = memberValueMesh.Transformations[memberCsId];
                                    TransformationNodes startTransformation = csTransformations[femElem.BeginNodeId];
                                    TransformationNodes endTransformation = csTransformations[femElem.EndNodeId];

                                    // The range is inclusive: a range of (10, 13) yields four
                                    // triangles with ids 10 to 13. The triangle index doubles as
                                    // the element id and the meshSurfaces key.
                                    int num = femSurface.TriangleRange.Item1;
                                    while (num <= femSurface.TriangleRange.Item2)
                                    {
                                        IIndexTriangle node = surfaceMesh.IndexTriangles[num];
                                        var triangle2 = new FemElement2D
                                        {
                                            Node1 = (surfaceMesh.Points[node.T1] as IModelItem).Id,
                                            Node2 = (surfaceMesh.Points[node.T2] as IModelItem).Id,
                                            Node3 = (surfaceMesh.Points[node.T3] as IModelItem).Id,
                                            Id = num,
                                            IsQuad = false,
                                        };
                                        femElems.Add(triangle2);

                                        var meshValues = new ElementValues();

                                        // Maps each vertex's node id to its slot (0 to 2) in the
                                        // triangle's shared value set, so SetDeformationValues can
                                        // write by node id.
                                        Dictionary<int, Tuple<int, ElementValues>> faceIdMultiElementValuesDictionary = new Dictionary<int, Tuple<int, ElementValues>>();
                                        faceIdMultiElementValuesDictionary[triangle2.Node1] = Tuple.Create(0, meshValues);
                                        faceIdMultiElementValuesDictionary[triangle2.Node2] = Tuple.Create(1, meshValues);
                                        faceIdMultiElementValuesDictionary[triangle2.Node3] = Tuple.Create(2, meshValues);

                                        // Both end transformations are applied. A vertex listed
                                        // under both ends keeps the value from the end call, since
                                        // the second write replaces the first.
                                        SetDeformationValues(visibilityType, faceIdMultiElementValuesDictionary, deformation, startTransformation, ref minValue, ref maxValue);
                                        SetDeformationValues(visibilityType, faceIdMultiElementValuesDictionary, deformation, endTransformation, ref minValue, ref maxValue);

                                        meshSurfaces.Add(num, meshValues);
                                        num++;
                                    }
                                }
                                else
                                {
                                    // Picks this FEM element's result from the result set at the
                                    // surface's result index.
                                    Element1DResult resultElement = loadResults.ElementResults[resultIndex].FirstOrDefault(e => e.ElementId == femId);

                                    int num2 = femSurface.TriangleRange.Item1;
                                    while (num2 <= femSurface.TriangleRange.Item2)
                                    {
                                        IIndexTriangle index = surfaceMesh.IndexTriangles[num2];
                                        var femSurfaceMesh = new FemElement2D
                                        {
                                            Node1 = (surfaceMesh.Points[index.T1] as IModelItem).Id,
                                            Node2 = (surfaceMesh.Points[index.T2] as IModelItem).Id,
                                            Node3 = (surfaceMesh.Points[index.T3] as IModelItem).Id,
                                            Id = num2,
                                            IsQuad = false,
                                        };
                                        femElems.Add(femSurfaceMesh);

                                        var surfaceVal = new ElementValues();

                                        // Pairs each vertex slot with its node id, so values are
                                        // written in the order Node1, Node2, Node3.
                                        List<Tuple<int, int>> list = new List<Tuple<int, int>>();
                                        list.Add(Tuple.Create(0, femSurfaceMesh.Node1));
                                        list.Add(Tuple.Create(1, femSurfaceMesh.Node2));
                                        list.Add(Tuple.Create(2, femSurfaceMesh.Node3));

                                        foreach (var tuple in list)
                                        {
                                            // NodeMap gives, for a mesh node, the index of the
                                            // cross-section result and a pair of result nodes with
                                            // the weight of the first.
                                            Tuple<int, IntWeight2> nodeMap = femSurface.NodeMap[tuple.Item2];
                                            CssResult cssResult = resultElement.CssResults[nodeMap.Item1];

                                            CssNodeKey nodeKey = cssResult.Values.Keys.FirstOrDefault(k => k.NodeId == nodeMap.Item2.Node1);
                                            if (cssResult.Values.TryGetValue(nodeKey, out ResultValue resultValue))
                                            {
                                                // The defaults make the value that of Node1 alone
                                                // when Node2 is -1 or has no result. Example: v1 =
                                                // 0.5, v2 = 1.0 and Weight1 = 0.8 give 0.5 × 0.8 +
                                                // 1.0 × 0.2 = 0.6.
                                                var weight = 1.0f;
                                                var middle = 0.0f;

                                                nodeKey = cssResult.Values.Keys.FirstOrDefault(k => k.NodeId == nodeMap.Item2.Node2);
                                                if (nodeMap.Item2.Node2 > -1)
                                                {
                                                    if (cssResult.Values.TryGetValue(nodeKey, out ResultValue secondValue))
                                                    {
                                                        middle = secondValue.Data.GetValue(checkValueType);
                                                        weight = nodeMap.Item2.Weight1;
                                                    }
                                                }

                                                float w = resultValue.Data.GetValue(checkValueType);
                                                w = (w * weight) + (middle * (1 - weight));

                                                // The value is stored even when it is NaN; only the
                                                // running range skips NaN.
                                                surfaceVal[tuple.Item1] = new ElementValue(tuple.Item2, w);

                                                if (!float.IsNaN(w))
                                                {
                                                    minValue = Math.Min(minValue, w);
                                                    maxValue = Math.Max(maxValue, w);
                                                }
                                            }
                                        }

                                        meshSurfaces.Add(num2, surfaceVal);

                                        num2++;
                                    }
                                }
                            }

                            meshSurfaces.GetExtremes(true, out double crossSectionMin, out double crossSectionMax);
                            IDictionary<int, IPoint3D> resultedMesh = newNodes;
                            // With a deformed view, node positions are replaced by transformed
                            // copies, and edges and outlines are then built from those positions.
                            if (showDeformedMesh)
                            {
                                resultedMesh = TransformSurfaceMesh(newNodes, transformation, deformation, setup.DrawingSetup.DisplacementScale);
                            }

                            // Edges are drawn only for cross-sections used by at least one FEM
                            // surface of this member.
                            foreach (int crossSectionId in crossSectionIds)
                            {
                                foreach (Tuple<int, int> edge in memberValueMesh.Edges[crossSectionId])
                                {
                                    lines.Add(new LineSegment3D(resultedMesh[edge.Item1], resultedMesh[edge.Item2]));
                                }
                            }

                            // Section outlines are drawn at each FEM end node that has sections
                            // for that cross-section. The deformation lookup runs only in the
                            // deformed view, where every such node was filled above.
                            foreach (KeyValuePair<int, HashSet<int>> csNodes in resultsCountsMemberCs)
                            {
                                IDictionary<int, IList<CrossSection3D>> sectionsByNode = memberValueMesh.CrossSections[csNodes.Key];
                                IDictionary<int, TransformationNodes> nodeTransformations = memberValueMesh.Transformations[csNodes.Key];
                                foreach (int nodeId in csNodes.Value)
                                {
                                    if (sectionsByNode.TryGetValue(nodeId, out IList<CrossSection3D> sections))
                                    {
                                        TransformationNodes nodeTransformation = nodeTransformations[nodeId];
                                        DeformationVector nodeDeformation = showDeformedMesh ? deformation[nodeId] : default(DeformationVector);
                                        GetTransformedShapes(lines, sections, nodeTransformation, nodeDeformation, setup.DrawingSetup.DisplacementScale, showDeformedMesh);
                                    }
                                }
                            }

                            // The per-member mesh carries the running min/max, which the copy loop
                            // replaces with the common range.
                            ResultsOnSurfaceMeshVM memberResultsMesh = new ResultsOnSurfaceMeshVM(
                                femElems,
                                resultedMesh,
                                meshSurfaces,
                                lines,
                                minValue,
                                maxValue,
                                typeOfLegend,
                                0.2);
                            memberResultsMesh.MemberId = designMember.Id;

                            meshes.Add(memberResultsMesh);
                        }
                    }
                }

                // Deformation values use the min/max gathered from every member. Check values use
                // the extremes that the results report for the load case and check type.
                Tuple<double, double> range;
                if (showDeformationValues)
                {
                    range = Tuple.Create(minValue, maxValue);
                }
                else
                {
                    range = results.GetExtremes(load, checkValueType);
                }

                // Each mesh is rebuilt with the common range so all members share one legend
                // scale. Only the copies go into target and cache, so the next call can remove
                // them.
                foreach (ResultsOnSurfaceMeshVM oneMesh in meshes)
                {
                    ResultsOnSurfaceMeshVM copyMesh = new ResultsOnSurfaceMeshVM(oneMesh.Elements, oneMesh.Nodes, oneMesh.SurfaceValues, oneMesh.Lines, range.Item1, range.Item2, oneMesh.LegendType, 0.2);
                    copyMesh.MemberId = oneMesh.MemberId;

                    target.AddItem(copyMesh);
                    cache.Add(copyMesh);
                }
            }

            // The package is merged only if it was created, that is, only when a deformation
            // feature was on.
            if (k2FilesPackage != null)
            {
                k2FilesPackage.Merge();
            }
        }

        /// <summary>
        /// Writes one displacement component of the transformation's node into every triangle slot
        /// whose node id is listed in that transformation, and widens the shared min/max. The
        /// deformation map must hold node.NodeId, or the indexer throws.
        /// </summary>
        private static void SetDeformationValues(ConcretePresentationValueType visibilityType, IDictionary<int, Tuple<int, ElementValues>> meshSurfacesResults, IDictionary<int, DeformationVector> deformation, TransformationNodes node, ref double minValue, ref double maxValue)
        {
            DeformationVector deformationVector = deformation[node.NodeId];

            foreach (int nodeId in node.NodeIds)
            {
                if (meshSurfacesResults.TryGetValue(nodeId, out Tuple<int, ElementValues> meshValue))
                {
                    // Value types other than the four deformation types leave 0.
                    double ratio = 0.0;
                    switch (visibilityType)
                    {
                        case ConcretePresentationValueType.DeformationMagnitude:
                            // Magnitude is the length of the translation only; for example (3, 4,
                            // 0) gives 5. Rotations are not included.
                            var defVector = new Vector3D(deformationVector.Dx, deformationVector.Dy, deformationVector.Dz);
                            ratio = defVector.Magnitude;
                            break;
                        case ConcretePresentationValueType.DeformationX:
                            ratio = deformationVector.Dx;
                            break;
                        case ConcretePresentationValueType.DeformationY:
                            ratio = deformationVector.Dy;
                            break;
                        case ConcretePresentationValueType.DeformationZ:
                            ratio = deformationVector.Dz;
                            break;
                    }

                    // Writes into the triangle's shared value set at the slot recorded for this
                    // vertex.
                    meshValue.Item2[meshValue.Item1] = new ElementValue(nodeId, ratio);

                    minValue = Math.Min(minValue, ratio);
                    maxValue = Math.Max(maxValue, ratio);
                }
            }
        }

        /// <summary>
        /// Transforms mesh using deformation
        /// </summary>
        /// <param name="nodes">nodes of the mesh</param>
        /// <param name="transformation">Transformation nodes</param>
        /// <param name="deformation">deformation</param>
        /// <param name="coeff">coeff</param>
        /// <returns>new nodes</returns>
        public static IDictionary<int, IPoint3D> TransformSurfaceMesh(
            IDictionary<int, IPoint3D> nodes,
            IList<TransformationNodes> transformation,
            IDictionary<int, DeformationVector> deformation,
            double coeff)
        {
            // Each transformation node gets a deformed copy of its frame. Every mesh point it owns
            // is taken into the original frame's local coordinates, then back to global through
            // the deformed frame.
            Dictionary<int, IPoint3D> resultedMesh = new Dictionary<int, IPoint3D>();

            // Axis vectors for the three scaled rotations, applied in the order X, Y, Z.
            Vector3D xdir = new Vector3D(1, 0, 0);
            Vector3D ydir = new Vector3D(0, 1, 0);
            Vector3D zdir = new Vector3D(0, 0, 1);

            foreach (TransformationNodes tnode in transformation)
            {
                // The deformation map must hold every transformation node id, or the indexer
                // throws.
                DeformationVector defNode = deformation[tnode.NodeId];

                var tmatrix = new Matrix44(tnode.Matrix);
                // Translations are scaled by coeff. For example, Dx = 0.002 with coeff 10 shifts
                // the origin by 0.02 along X.
                tmatrix.Origin = GeomOperation.Add(tnode.Matrix.Origin, new Vector3D(defNode.Dx * coeff, defNode.Dy * coeff, defNode.Dz * coeff));

                tmatrix.Rotate(defNode.Rx * coeff, xdir);
                tmatrix.Rotate(defNode.Ry * coeff, ydir);
                tmatrix.Rotate(defNode.Rz * coeff, zdir);

                // Only nodes listed in some transformation appear in the result. A node listed
                // twice takes the position from the last one.
                foreach (int node in tnode.NodeIds)
                {
                    IPoint3D nodeCoor = nodes[node];
                    IPoint3D newPoint = tmatrix.TransformToGCS(tnode.Matrix.TransformToLCS(nodeCoor));
                    (newPoint as IModelItem).Id = (nodeCoor as IModelItem).Id;

                    resultedMesh[node] = newPoint;
                }
            }

            // Returns new point objects; the input dictionary and its points are left unchanged.
            return resultedMesh;
        }

        /// <summary>
        /// Calculates member's ribbon by a transformation matrix.
        /// </summary>
        public static void GetTransformedShapes(
            IList<ISegment3D> lines,
            IList<CrossSection3D> sections,
            TransformationNodes transformation,
            DeformationVector deformation,
            double coeff,
            bool deformed)
        {
            // The cache lives for one call, so a point shared by adjacent segments is transformed
            // once and both segments get the same new point.
            IDictionary<IPoint3D, IPoint3D> deformedCache = new Dictionary<IPoint3D, IPoint3D>();

            // The frame is deformed just as in TransformSurfaceMesh. Without deformation it stays
            // a copy of the original, and segments are added as they are.
            Matrix44 matrix = new Matrix44(transformation.Matrix);
            if (deformed)
            {
                matrix.Origin = GeomOperation.Add(transformation.Matrix.Origin, new Vector3D(deformation.Dx * coeff, deformation.Dy * coeff, deformation.Dz * coeff));
                matrix.Rotate(deformation.Rx * coeff, new Vector3D(1, 0, 0));
                matrix.Rotate(deformation.Ry * coeff, new Vector3D(0, 1, 0));
                matrix.Rotate(deformation.Rz * coeff, new Vector3D(0, 0, 1));
            }

            // sections
            foreach (var section in sections)
            {
                // Both the parametric outline and the linearized lines of every component are
                // added to lines.
                foreach (CrossSectionComponent3D csComponent in section.Components)
                {
                    // draw of parametric lines
                    foreach (ISegment3D pLine in csComponent.Outline.Polyline.Segments)
                    {
                        // Deformed segments are clones with new start and end points. Arcs also
                        // get their intermediate point moved, so the curve follows the frame.
                        if (deformed)
                        {
                            ISegment3D deformedLine = pLine.CloneSegment(false);
                            deformedLine.StartPoint = GetDeformedPoint(matrix, transformation.Matrix, pLine.StartPoint, deformedCache);
                            deformedLine.EndPoint = GetDeformedPoint(matrix, transformation.Matrix, pLine.EndPoint, deformedCache);

                            if (pLine is IArcSegment3D arc)
                            {
                                (deformedLine as IArcSegment3D).IntermedPoint = GetDeformedPoint(matrix, transformation.Matrix, arc.IntermedPoint, deformedCache);
                            }

                            lines.Add(deformedLine);
                        }
                        else
                        {
                            // Without deformation the section's own segment objects are added, not
                            // copies.
                            lines.Add(pLine);
                        }
                    }

                    // draw of linearized lines
                    foreach (ComponentLine3D lLine in csComponent.Lines)
                    {
                        // Same handling as the parametric outline, applied to each part of each
                        // linearized line.
                        foreach (ISegment3D part in lLine.Polyline.Segments)
                        {
                            if (deformed)
                            {
                                ISegment3D deformedLine = part.CloneSegment(false);
                                deformedLine.StartPoint = GetDeformedPoint(matrix, transformation.Matrix, part.StartPoint, deformedCache);
                                deformedLine.EndPoint = GetDeformedPoint(matrix, transformation.Matrix, part.EndPoint, deformedCache);

                                if (part is IArcSegment3D arc)
                                {
                                    (deformedLine as IArcSegment3D).IntermedPoint = GetDeformedPoint(matrix, transformation.Matrix, arc.IntermedPoint, deformedCache);
                                }

                                lines.Add(deformedLine);
                            }
                            else
                            {
                                lines.Add(part);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a point into the local coordinates of rMatrix and back to global through matrix,
        /// storing the result so a repeat lookup of the same point returns the same new point.
        /// </summary>
        private static IPoint3D GetDeformedPoint(
            IMatrix44 matrix,
            IMatrix44 rMatrix,
            IPoint3D nodec,
            IDictionary<IPoint3D, IPoint3D> deformedCache)
        {
            IPoint3D newPoint;
            if (!deformedCache.TryGetValue(nodec, out newPoint))
            {
                newPoint = matrix.TransformToGCS(rMatrix.TransformToLCS(nodec));
                deformedCache.Add(nodec, newPoint);
            }

            return newPoint;
        }
    }
}
