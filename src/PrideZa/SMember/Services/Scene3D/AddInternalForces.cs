/*
 * Builds 3D internal-force diagrams for the members of one substructure from stored solver result
 * files and adds them to the scene model. AddLoadCaseInternalForces draws one load case, or the
 * extreme load case. AddEnvelopeInternalForces walks every load case and keeps, per member, the
 * diagram with the highest maximum and the one with the lowest minimum. Both map each member's
 * design elements onto FEM elements, place FEM result samples at absolute distances along the
 * member, pad stretches with no FEM results with zeros, and grow the shared
 * setup.DrawingSetup.Scale.MaxValue by absolute value. Result files are read only after the solver
 * path is set and Initialize succeeds, and they are closed before any diagram is added.
 */
using AnalysisModel;
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using CI.Mathematics;
using GALVENO.Results;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using ConModeler.ConnectionPlugIn.Service.Scene3D;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMember.Services.Scene3D
{
    /// <summary>
    /// Adds the internal forces diagram
    /// </summary>
    public class AddInternalForces : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup >
    {
        /// <summary>
        /// Draws the diagram of a single load case. The method returns without adding anything if
        /// the substructure has no content, there is no analysis model, the load case is not found,
        /// no file set matches the analysis type, the load case has no file prefix, or the solver
        /// fails to initialize. Otherwise it adds one ResultsBeamDrawData3D per member to both
        /// model and createdItems.
        /// </summary>
        internal static void AddLoadCaseInternalForces(IPresentationData builderContext, SMemberSceneBuilderSetup setup, IDataModel model, List<IModelItem> createdItems, IAnalysisModel analysisModel)
        {
            // TryGetValue leaves subStructure null when the id is missing, and the
            // null-conditional check below covers that case.
            builderContext.Model.GetContainer<ISubStructure>().TryGetValue(builderContext.SubStructureId, out ISubStructure subStructure);
            if (subStructure?.Content == null) return;

            if (analysisModel == null)
            {
                return;
            }

            FemResults femResults = builderContext.Results.FemResults;
            ISteelStructureModel structureModel = builderContext.Model as ISteelStructureModel;
            
            // When an extreme display is selected, the extreme load case id from the context
            // replaces the load case chosen in the drawing setup.
            int lcId = builderContext.ResultsDrawingSetup.LoadExtreme != ResultsDrawingSetup.LoadExtremeType.None ? builderContext.ExtremeLoadCaseId : setup.DrawingSetup.LoadCaseId;
            ILoadCase lc = structureModel.Loading.LoadCases.FirstOrDefault(load => load.Id == lcId);
            if (lc == null)
            {
                return;
            }

            int resultIndex = 0;
            string prefix = string.Empty;
            // The Design view always reads the NotSet file set. Other views read the set of the
            // selected solver type.
            var resultsType = builderContext.SelectedView != SelectedViewEnum.Design ? builderContext.ResultsDrawingSetup.AnalysisType.SolverType : SolverAnalysisType.NotSet;
            IDictionary<int, string> solversFiles = GetSolversFiles(resultsType, femResults);
            if (solversFiles == null)
            {
                return;
            }

            // The file sets are keyed by load case id, and the stored string is the solver path
            // prefix for that case's results.
            if (!solversFiles.TryGetValue(lc.Id, out prefix))
            {
                return;
            }

            // The path is set before Initialize, so the solver is initialized against this load
            // case's result files.
            analysisModel.SetActualSolverPath(prefix);
            if (!analysisModel.Initialize(out ISolverStatus _))
            {
                return;
            }

            // The K2 files stay open while every member below is read, and they are closed once
            // after the member loop.
            SolverK2Files analysisFiles = new SolverK2Files();
            analysisFiles.Initialize(analysisModel);

            List<ResultsBeamDrawData3D> fem2StickResultsList = new List<ResultsBeamDrawData3D>();

            // With internal forces hidden, the draw data gets an empty property. Otherwise the
            // property is built from the selected internal-force component.
            IResultsProperty perfomanceValue = new ResultsProperty(string.Empty, string.Empty, 0, new ResultsUnit(), -1f, GraphDirection.Both);
            if (builderContext.ResultsDrawingSetup.ShowInternalForces)
            {
                perfomanceValue = new ResultsProperty(builderContext.ResultsDrawingSetup.InternalForce);
            }

            // Design members and connected members are drawn the same way, as one sequence.
            var beams = subStructure.Geometry.DesignMembers.Concat<IDesignMemberInSubStructure>(subStructure.Geometry.ConnectedMembers);
            foreach (IDesignMemberInSubStructure designMemberInSubStructure in beams)
            {
                foreach (IModelItem memberItem in designMemberInSubStructure.DesignMember.Members)
                {
                    IMember1D member1D = (IMember1D)memberItem;
                    double overalLength = member1D.Geometry.GetLength();

                    // Positions and Values are filled in pairs by AddPosition and AddValues, so
                    // each position must be followed by exactly one value to keep the two lists
                    // aligned.
                    ResultsBeamDrawData3D fem2StickResults = new ResultsBeamDrawData3D(member1D, analysisModel, femResults.ResultsSettings, perfomanceValue, false)
                    {
                        Direction = InternalForceDirection.Local,
                        Positions = new List<double>(),
                        Values = new List<double>(),
                        ExtremePositions = new List<double>(),
                    };

                    fem2StickResults.Values = new List<double>();
                    // Min starts at double.MaxValue so that the first Math.Min comparison adopts
                    // the first sample.
                    fem2StickResults.Min = double.MaxValue;

                    foreach (IElement1D el1D in member1D.Elements1D)
                    {
                        // dist and dist2 are the relative positions (0 to 1) of the element's
                        // start and end along the whole member, and startDiv turns the start into
                        // an absolute distance. Example: dist 0.25 on a 10-long member gives
                        // startDiv 2.5.
                        double dist = 0;
                        bool res = GeomOperation.GetRelativePosition(member1D.Geometry, el1D.Segment.StartPoint, out dist, 0.0001);
                        double dist2 = 0;
                        bool res2 = GeomOperation.GetRelativePosition(member1D.Geometry, el1D.Segment.EndPoint, out dist2, 0.0001);
                        double startDiv = dist * overalLength;
                        double lenghtDiv = el1D.Segment.GetLength();

                        // A design element can map to several FEM elements, and they are walked in
                        // the order the mapping returns them.
                        var elements = analysisModel.Mapping.GetFemElements(el1D.Id);

                        var first = true;

                        // factor scales every FEM element length of this design element. It is
                        // computed only from the first FEM element and stays 1 if the mapping is
                        // empty.
                        var factor = 1.0;

                        foreach (IFemElement1D el in elements)
                        {
                            if (first)
                            {
                                IPoint3D startPoint = analysisModel.FemModel.GetNodePoint(el.BeginNode);
                                IPoint3D endPoint = analysisModel.FemModel.GetNodePoint(el.EndNode);
                                // This plane passes through the first FEM element's begin node and
                                // lies normal to the segment direction. Splitting the segment with
                                // it, and then with the same plane moved to the end node, finds
                                // where that FEM element starts and ends on the segment.
                                Plane3D plane = new Plane3D(new Vector3D(startPoint), new Vector3D(el1D.Segment.StartPoint) - new Vector3D(el1D.Segment.EndPoint));

                                var lineToIntersect = new PolyLine3D();
                                lineToIntersect.Add(el1D.Segment);

                                Tuple<IPolyLine3D, IPolyLine3D> startParts = GeomOperation.SplitByPlane(lineToIntersect, plane);
                                plane.PointOnPlane = endPoint.ToMediaPoint();
                                Tuple<IPolyLine3D, IPolyLine3D> endParts = GeomOperation.SplitByPlane(lineToIntersect, plane);

                                // dist is reused here as the relative position of the FEM start on
                                // the segment. It stays 0 if the plane does not split the segment,
                                // and splitEnd stays 1 in that case.
                                dist = 0;
                                double splitEnd = 1;
                                if (startParts != null)
                                {
                                    bool intersects = GeomOperation.GetRelativePosition(el1D.Segment, startParts.Item1.Segments.Last().EndPoint, out dist, 0.0001, 0.0001, false);
                                }

                                if (endParts != null)
                                {
                                    bool intersects = GeomOperation.GetRelativePosition(el1D.Segment, endParts.Item1.Segments.Last().EndPoint, out splitEnd, 0.0001, 0.0001, false);
                                }

                                // factor is the fraction of the segment spanned by the first FEM
                                // element. Example: split points at 0.25 and 0.75 give factor 0.5.
                                factor = Math.Abs(splitEnd - dist);

                                // If the FEM results begin after the segment start, a zero-valued
                                // stretch is drawn over the gap. Example: dist 0.25 on a 4-long
                                // segment draws zeros from startDiv+0.0001 to startDiv+1. The
                                // 0.0001 offset keeps the first zero point from sharing a position
                                // with a preceding sample.
                                var startLoad = dist * lenghtDiv;
                                if (startLoad > 0)
                                {
                                    fem2StickResults.AddPosition(startDiv + 0.0001);
                                    fem2StickResults.AddPosition(startLoad + startDiv);
                                    fem2StickResults.AddValues(0, new double[] { 0.0 });
                                    fem2StickResults.AddValues(0, new double[] { 0.0 });
                                }

                                // After this shift, startDiv marks where the FEM results begin, in
                                // absolute member distance.
                                startDiv += dist * lenghtDiv;

                                first = false;
                            }

                            // FEM sample positions are scaled by this length. Example: sample
                            // position 0.5, lengthDiv 2 and startDiv 1 give absolute position 2.
                            var lengthDiv = el.Length * factor;

                            analysisFiles.GetInternalForces(el, resultIndex, out IList<Tuple<float, float[]>> internalForcesList);

                            // The first sample is written here and then again by the loop below,
                            // so each FEM element's first point appears twice in Positions and
                            // Values.
                            if (internalForcesList.Any())
                            {
                                Tuple<float, float[]> startFem2Stick = internalForcesList.First();

                                fem2StickResults.AddPosition(startFem2Stick.Item1 * lengthDiv + startDiv);
                                double startStickValue = GetInternalForceValue(startFem2Stick, builderContext.ResultsDrawingSetup.InternalForce);
                                fem2StickResults.AddValues(0, new double[] { startStickValue });
                                // Scale.MaxValue lives on the shared setup and only grows. It
                                // holds the largest absolute value across all members, starting
                                // from whatever value it already had.
                                setup.DrawingSetup.Scale.MaxValue = Math.Max(Math.Abs(startStickValue), setup.DrawingSetup.Scale.MaxValue);
                            }
                            foreach (var internalForces in internalForcesList)
                            {
                                fem2StickResults.AddPosition(internalForces.Item1 * lengthDiv + startDiv);
                                double stickValue = GetInternalForceValue(internalForces, builderContext.ResultsDrawingSetup.InternalForce);
                                fem2StickResults.AddValues(0, new double[] { stickValue });
                                setup.DrawingSetup.Scale.MaxValue = Math.Max(Math.Abs(stickValue), setup.DrawingSetup.Scale.MaxValue);
                            }
                            // Moving startDiv by the scaled element length places the next FEM
                            // element directly after this one.
                            startDiv += lengthDiv;
                        }
                        // If the FEM elements end before the segment's end on the member, a
                        // zero-valued stretch fills the rest, with the same 0.0001 offset as at
                        // the start.
                        var internalForcesInterval = startDiv;
                        var endDiv = dist2 * overalLength;
                        if (internalForcesInterval < endDiv)
                        {
                            fem2StickResults.AddPosition(internalForcesInterval + 0.0001);
                            fem2StickResults.AddPosition(endDiv);
                            fem2StickResults.AddValues(0, new double[] { 0.0 });
                            fem2StickResults.AddValues(0, new double[] { 0.0 });
                        }
                    }

                    fem2StickResultsList.Add(fem2StickResults);
                }
            }

            analysisFiles.CloseK2Files(); // do not forget this

            // Every diagram gets the same range, from 0 to the common absolute maximum, so all
            // members are drawn on one scale.
            foreach (ResultsBeamDrawData3D drawData in fem2StickResultsList)
            {
                drawData.SetMinMax(0, setup.DrawingSetup.Scale.MaxValue);
                model.AddItem(drawData);
                createdItems.Add(drawData);
            }
        }

        /// <summary>
        /// Builds envelope diagrams over all load cases. The solver and K2 files are reinitialized
        /// for each load case, and a load case whose files or initialization are missing is skipped
        /// rather than ending the method. Per design member, the load case diagram with the highest
        /// Max and the one with the lowest Min are kept.
        /// </summary>
        private void AddEnvelopeInternalForces(IPresentationData builderContext, SMemberSceneBuilderSetup setup, IDataModel model, List<IModelItem> createdItems, IAnalysisModel analysisModel)
        {
            builderContext.Model.GetContainer<ISubStructure>().TryGetValue(builderContext.SubStructureId, out ISubStructure subStructure);
            if (subStructure?.Content == null) return;

            if (analysisModel == null)
            {
                return;
            }

            FemResults femResults = builderContext.Results.FemResults;
            ISteelStructureModel structureModel = builderContext.Model as ISteelStructureModel;

            List<ResultsBeamDrawData3D> fem2StickResultsList = new List<ResultsBeamDrawData3D>();

            IResultsProperty perfomanceValue = new ResultsProperty(string.Empty, string.Empty, 0, new ResultsUnit(), -1f, GraphDirection.Both);
            if (builderContext.ResultsDrawingSetup.ShowInternalForces)
            {
                perfomanceValue = new ResultsProperty(builderContext.ResultsDrawingSetup.InternalForce);
            }

            var beams = subStructure.Geometry.DesignMembers.Concat<IDesignMemberInSubStructure>(subStructure.Geometry.ConnectedMembers);
            foreach (IDesignMemberInSubStructure designMemberInSubStructure in beams)
            {
                // These dictionaries are per design member and keyed by member, so across load
                // cases each member holds one current extreme of each kind.
                Dictionary<IMember1D, ResultsBeamDrawData3D> minResults = new Dictionary<IMember1D, ResultsBeamDrawData3D>();
                Dictionary<IMember1D, ResultsBeamDrawData3D> maxResults = new Dictionary<IMember1D, ResultsBeamDrawData3D>();

                foreach (ILoadCase lc in structureModel.Loading.LoadCases)
                {
                    if (lc == null)
                    {
                        continue;
                    }

                    string prefix = string.Empty;
                    // The file set depends only on the view and the analysis type, not on the load
                    // case, so every iteration gets the same dictionary.
                    var resultsType = builderContext.SelectedView != SelectedViewEnum.Design ? builderContext.ResultsDrawingSetup.AnalysisType.SolverType : SolverAnalysisType.NotSet;
                    IDictionary<int, string> solversFiles = GetSolversFiles(resultsType, femResults);
                    if (solversFiles == null)
                    {
                        continue;
                    }

                    if (!solversFiles.TryGetValue(lc.Id, out prefix))
                    {
                        continue;
                    }

                    analysisModel.SetActualSolverPath(prefix);
                    if (!analysisModel.Initialize(out ISolverStatus _))
                    {
                        continue;
                    }

                    // The files are opened per load case and closed at the end of the same
                    // iteration. When Initialize fails, the loop continues before any files are
                    // opened.
                    SolverK2Files analysisFiles = new SolverK2Files();
                    analysisFiles.Initialize(analysisModel);

                    foreach (IModelItem memberItem in designMemberInSubStructure.DesignMember.Members)
                    {
                        IMember1D member1D = (IMember1D)memberItem;
                        double overalLength = member1D.Geometry.GetLength();

                        ResultsBeamDrawData3D fem2StickResults = new ResultsBeamDrawData3D(member1D, analysisModel, femResults.ResultsSettings, perfomanceValue, false)
                        {
                            Direction = InternalForceDirection.Local,
                            Positions = new List<double>(),
                            Values = new List<double>(),
                            ExtremePositions = new List<double>(),
                        };

                        fem2StickResults.Values = new List<double>();
                        fem2StickResults.Min = double.MaxValue;

                        foreach (IElement1D el1D in member1D.Elements1D)
                        {
                            double dist = 0;
                            bool res = GeomOperation.GetRelativePosition(member1D.Geometry, el1D.Segment.StartPoint, out dist, 0.0001);
                            double dist2 = 0;
                            bool res2 = GeomOperation.GetRelativePosition(member1D.Geometry, el1D.Segment.EndPoint, out dist2, 0.0001);
                            double startDiv = dist * overalLength;
                            double lenghtDiv = el1D.Segment.GetLength();

                            var elements = analysisModel.Mapping.GetFemElements(el1D.Id);

                            var first = true;

                            var factor = 1.0;

                            foreach (IFemElement1D el in elements)
                            {
                                if (first)
                                {
                                    IPoint3D startPoint = analysisModel.FemModel.GetNodePoint(el.BeginNode);
                                    IPoint3D endPoint = analysisModel.FemModel.GetNodePoint(el.EndNode);
                                    Plane3D plane = new Plane3D(new Vector3D(startPoint), new Vector3D(el1D.Segment.StartPoint) - new Vector3D(el1D.Segment.EndPoint));

                                    var lineToIntersect = new PolyLine3D();
                                    lineToIntersect.Add(el1D.Segment);

                                    Tuple<IPolyLine3D, IPolyLine3D> startParts = GeomOperation.SplitByPlane(lineToIntersect, plane);
                                    plane.PointOnPlane = endPoint.ToMediaPoint();
                                    Tuple<IPolyLine3D, IPolyLine3D> endParts = GeomOperation.SplitByPlane(lineToIntersect, plane);

                                    dist = 0;
                                    double splitEnd = 1;
                                    if (startParts != null)
                                    {
                                        bool intersects = GeomOperation.GetRelativePosition(el1D.Segment, startParts.Item1.Segments.Last().EndPoint, out dist, 0.0001, 0.0001, false);
                                    }

                                    if (endParts != null)
                                    {
                                        GeomOperation.GetRelativePosition(el1D.Segment, endParts.Item1.Segments.Last().EndPoint, out splitEnd, 0.0001, 0.0001, false);
                                    }

                                    factor = Math.Abs(splitEnd - dist);

                                    var startLoad = dist * lenghtDiv;
                                    if (startLoad > 0)
                                    {
                                        fem2StickResults.AddPosition(startDiv + 0.0001);
                                        fem2StickResults.AddPosition(startLoad + startDiv);
                                        fem2StickResults.AddValues(0, new double[] { 0.0 });
                                        fem2StickResults.AddValues(0, new double[] { 0.0 });
                                    }

                                    startDiv += dist * lenghtDiv;

                                    first = false;
                                }

                                var lengthDiv = el.Length * factor;

                                // The result index is fixed at 0 here. An element without results
                                // adds no points, but startDiv still moves past it.
                                analysisFiles.GetInternalForces(el, 0, out IList<Tuple<float, float[]>> internalForcesList);

                                if (internalForcesList.Any())
                                {
                                    Tuple<float, float[]> startFem2Stick = internalForcesList.First();

                                    fem2StickResults.AddPosition(startFem2Stick.Item1 * lengthDiv + startDiv);
                                    double startStickValue = GetInternalForceValue(startFem2Stick, builderContext.ResultsDrawingSetup.InternalForce);
                                    fem2StickResults.AddValues(0, new double[] { startStickValue });
                                    // Unlike the single-case path, Min and Max are updated as each
                                    // sample is added, because the extreme selection below
                                    // compares them.
                                    double startMin = Math.Min(fem2StickResults.Min, startStickValue);
                                    double startMax = Math.Max(fem2StickResults.Max, startStickValue);
                                    fem2StickResults.SetMinMax(startMin, startMax);
                                    setup.DrawingSetup.Scale.MaxValue = Math.Max(Math.Abs(startStickValue), setup.DrawingSetup.Scale.MaxValue);
                                }

                                foreach (var internalForces in internalForcesList)
                                {
                                    fem2StickResults.AddPosition(internalForces.Item1 * lengthDiv + startDiv);
                                    double stickValue = GetInternalForceValue(internalForces, builderContext.ResultsDrawingSetup.InternalForce);
                                    fem2StickResults.AddValues(0, new double[] { stickValue });
                                    double min = Math.Min(fem2StickResults.Min, stickValue);
                                    double max = Math.Max(fem2StickResults.Max, stickValue);
                                    fem2StickResults.SetMinMax(min, max);
                                    setup.DrawingSetup.Scale.MaxValue = Math.Max(Math.Abs(stickValue), setup.DrawingSetup.Scale.MaxValue);
                                }
                                startDiv += lengthDiv;
                            }
                            var internalForcesInterval = startDiv;
                            var endDiv = dist2 * overalLength;
                            if (internalForcesInterval < endDiv)
                            {
                                fem2StickResults.AddPosition(internalForcesInterval + 0.0001);
                                fem2StickResults.AddPosition(endDiv);
                                fem2StickResults.AddValues(0, new double[] { 0.0 });
                                fem2StickResults.AddValues(0, new double[] { 0.0 });
                            }
                        }

                        // A strictly greater Max replaces the stored diagram. On a tie, the
                        // earlier load case is kept.
                        if (maxResults.TryGetValue(member1D, out ResultsBeamDrawData3D currentMax))
                        {
                            if (currentMax.Max < fem2StickResults.Max)
                            {
                                maxResults[member1D] = fem2StickResults;
                            }
                        }
                        else
                        {
                            maxResults[member1D] = fem2StickResults;
                        }

                        // A single load case diagram can hold both the max and the min slot, and
                        // then it is added to the output list twice.
                        if (minResults.TryGetValue(member1D, out ResultsBeamDrawData3D currentMin))
                        {
                            if (currentMin.Min > fem2StickResults.Min)
                            {
                                minResults[member1D] = fem2StickResults;
                            }
                        }
                        else
                        {
                            minResults[member1D] = fem2StickResults;
                        }
                    }

                    analysisFiles.CloseK2Files(); // do not forget this
                }

                // Each member contributes its max diagram and its min diagram. The min and max
                // used for this choice are overwritten by the range loop below.
                fem2StickResultsList.AddRange(maxResults.Values);
                fem2StickResultsList.AddRange(minResults.Values);
            }

            // The envelope diagrams share the common range 0 to Scale.MaxValue, like the
            // single-case ones.
            foreach (ResultsBeamDrawData3D drawData in fem2StickResultsList)
            {
                drawData.SetMinMax(0, setup.DrawingSetup.Scale.MaxValue);
                model.AddItem(drawData);
                createdItems.Add(drawData);
            }
        }

        /// <summary>
        /// Maps the analysis type to the FemResults file set. NotSet reads SolverFiles, Mna and
        /// Gmnia read their own sets, and any other type returns null, which makes callers stop or
        /// skip.
        /// </summary>
        private static IDictionary<int, string> GetSolversFiles(SolverAnalysisType analysisType, FemResults femResults)
        {
            switch (analysisType)
            {
                case SolverAnalysisType.NotSet:
                    return femResults.SolverFiles;
                case SolverAnalysisType.Mna:
                    return femResults.MnaSolverFiles;
                case SolverAnalysisType.Gmnia:
                    return femResults.GmniaSolverFiles;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reads one component from an InternalForcePosition. My, Mz and Qz come back negated,
        /// while Mx, N and Qy keep their sign, and an unknown component gives 0.
        /// </summary>
        private static double GetInternalForceValue(InternalForcePosition position, InternalForces1D internalForce)
        {
            switch (internalForce)
            {
                case InternalForces1D.My:
                    return -position.Forces.My;
                case InternalForces1D.Mx:
                    return position.Forces.Mx;
                case InternalForces1D.Mz:
                    return -position.Forces.Mz;
                case InternalForces1D.N:
                    return position.Forces.N;
                case InternalForces1D.Qz:
                    return -position.Forces.Qz;
                case InternalForces1D.Qy:
                    return position.Forces.Qy;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Reads one component from a raw solver force array by index: 0 is N, 1 is Qy, 2 is Qz, 3
        /// is Mx, 4 is My and 5 is Mz. Only My and Mz are negated here, and the moment cases need
        /// at least six entries. The float result is widened to double at the call sites.
        /// </summary>
        private static float GetInternalForceValue(Tuple<float, float[]> internalForces, InternalForces1D internalForce)
        {
            switch (internalForce)
            {
                case InternalForces1D.My:
                    return -internalForces.Item2[4];
                case InternalForces1D.Mx:
                    return internalForces.Item2[3];
                case InternalForces1D.Mz:
                    return -internalForces.Item2[5];
                case InternalForces1D.N:
                    return internalForces.Item2[0];
                case InternalForces1D.Qz:
                    return internalForces.Item2[2];
                case InternalForces1D.Qy:
                    return internalForces.Item2[1];
                default:
                    return 0f;
            }
        }
    }
}
