/*
 * Builds 3D internal-force diagrams for the members of one sub-structure. It finds the
 * sub-structure, the chosen load case and the matching FE analysis case, then opens the solver's
 * postprocessing files. For each member it walks the 1D elements and the finite elements they were
 * meshed into, and records positions from the member start along with force values. Zero-valued
 * segments fill any stretch of an element that the finite elements do not cover. The largest
 * absolute value is kept in the drawing scale, and the files are closed before every item is given
 * the range 0..max and added to the target and the cache.
 */
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;

namespace PrideZa.SMember {

    /// <summary>
    /// Scene-builder task with no fields, so one instance holds no state between calls.
    /// </summary>
    internal class MenuLayout : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup> {
        public MenuLayout() {
            
        }

        /// <summary>
        /// Returns without adding anything when the sub-structure or its members data is missing,
        /// there are no calculation results info, the load case is not found, no FE case name
        /// exists, or there is no solver status. setup.DrawingSetup.Scale.MaxValue is only raised,
        /// never reset, so it starts from whatever value it already had.
        /// </summary>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache) {

                ISubStructure subStructure = null;
                bool subStructureFound = source.Model.GetContainer<ISubStructure>().TryGetValue(source.SubStructureId, out subStructure);
                if (subStructure?.MembersData == null)
                {
                    return;
                }
                AnalysisModel.IAnalysisModel analysisModel = source.Results.FemResults.AnalysisModel;
                FemResults femResults = source.Results.FemResults;
                if (femResults.CalculationResultsInfo == null)
                {
                    return;
                }
                ILoadCase loadCase = (source.Model as ISteelStructureModel).Loading.LoadCases.Find(a => a.Id == setup.DrawingSetup.LoadCaseId);
                if (loadCase == null)
                {
                    return;
                }
                string caseName = string.Empty;
                // The load case id maps to an FE analysis case name. That name must be set as
                // current before the solver status is queried and the forces are read, so the
                // results belong to the selected case.
                if (femResults.CalculationResultsInfo.TryGetFEAnalysisCaseName(loadCase.Id, out caseName))
                {
                    analysisModel.SetCurrentCaseName(caseName);
                    AnalysisModel.ISolverStatus status;
                    if (analysisModel.TryGetSolverStatus(out status))
                    {
                        // The postprocessing reader is bound to the analysis model here and stays
                        // open until every member has been read.
                        SolverK2Files informationForPostprocessingFiles = CalculatorResolver.GetInformationForPostprocessingFiles();
                        informationForPostprocessingFiles.SetSolver(analysisModel);
                        List<ResultsBeamDrawData3D> resultsBeamDrawData3Ds = new List<ResultsBeamDrawData3D>();

                        // The empty default property is used when internal forces are hidden;
                        // otherwise the selected InternalForce replaces it.
                        IResultsProperty resultsProperty = new ResultsProperty(string.Empty, string.Empty, 0, new List<string>(), -1f, GraphDirection.Inplane);
                        if (source.ResultsDrawingSetup.ShowInternalForces)
                        {
                            resultsProperty = new ResultsProperty(source.ResultsDrawingSetup.InternalForce);
                        }
                        // A single list is passed by ref and refilled for each finite element, so
                        // its contents are valid only right after GetInternalForces.
                        IList<Tuple<float, float[]>> sectionResults = null;
                        // Design members are processed first, then user members, all through the
                        // same path.
                        foreach (IDesignMemberInSubStructure designMemberInSubStructure in subStructure.MembersData.DesignMembers.Concat<IDesignMemberInSubStructure>(subStructure.MembersData.UserMembers))
                        {
                            foreach (IModelItem modelItem in designMemberInSubStructure.DesignMember.Members)
                            {
                                // A direct cast, so each item in Members must implement IMember1D
                                // or an InvalidCastException is thrown.
                                var iMember1D = (IMember1D)modelItem;

                                double memberLength = iMember1D.Geometry.GetLength();

                                // Create BeamDrawData for 3D paint
                                ResultsBeamDrawData3D beam = new ResultsBeamDrawData3D(iMember1D, analysisModel, femResults.ResultsData, resultsProperty, false);

                                beam.AddIntForceBeamDrawData(InternalForceDirection.FromY);
                                beam.ProvideShellSize(Sys.CalcPointResults.Instance);
                                beam.ProvideShellStressType(Sys.CalcPointResults.Instance);
                                beam.ProvideShellSectionPoint(Sys.CalcPointResults.Instance);

                                var copyBeamToLevelDrawData = beam;
                                copyBeamToLevelDrawData.ProvideShellStressType(Sys.CalcPointResults.Instance);
                                copyBeamToLevelDrawData.AddMemberBeamDrawData(double.MaxValue);

                                // relativeStart and relativeEnd are fractions along the member
                                // geometry, found with a 0.0001 tolerance. length is the running
                                // distance from the member start. For example, a 10-long member
                                // with an element from 0.4 to 0.7 starts length at 4 and gives an
                                // element end of 7.
                                foreach (IElement1D element in iMember1D.Elements1D)
                                {
                                    double relativeStart = 0;
                                    bool bLeft = GeomOperation.GetRelativePosition(iMember1D.Geometry, element.Segment.StartPoint, out relativeStart, 0.0001);

                                    double relativeEnd = 0;
                                    bool bRight = GeomOperation.GetRelativePosition(iMember1D.Geometry, element.Segment.EndPoint, out relativeEnd, 0.0001);

                                    double length = relativeStart * memberLength;
                                    double elementLength = element.Segment.GetLength();
                                    // The finite elements this model element was divided into;
                                    // their order sets the order of the points along the member.
                                    IList<AnalysisModel.IFemElement1D> allFEdivided = analysisModel.Mesh.GetFEs1DInModelElement(element.Id);
                                    bool isFirstFe = true;
                                    double lengthRatio = 1;
                                    foreach (var fe in allFEdivided)
                                    {
                                        // Only for the first finite element: the element segment
                                        // is cut by planes perpendicular to its direction, through
                                        // the FE's start node and then its end node. This locates
                                        // where the mesh begins on the element and how long the
                                        // first FE is, relative to the element.
                                        if (isFirstFe)
                                        {
                                            IPoint3D femStart = analysisModel.Nodes.GetPositionInSpace(fe.NodeStart);
                                            IPoint3D femEnd = analysisModel.Nodes.GetPositionInSpace(fe.NodeEnd);
                                            Plane3D cut = new Plane3D(femStart.ToMediaPoint(), element.Segment.EndPoint.ToMediaPoint() - element.Segment.StartPoint.ToMediaPoint());
                                            PolyLine3D fromCross = new PolyLine3D();
                                            fromCross.Add(element.Segment);
                                            var elementCutStart = GeomOperation.SplitByPlane(fromCross, cut);
                                            cut.PointOnPlane = femEnd.ToMediaPoint();
                                            var elementCutEnd = GeomOperation.SplitByPlane(fromCross, cut);
                                            // relativeStart is reused here as a fraction within
                                            // the element. The defaults 0 and 1 stay in place when
                                            // a cut returns null, which treats the FE as spanning
                                            // the whole element.
                                            relativeStart = 0;
                                            double elementCuttEnd = 1;
                                            if (elementCutStart != null)
                                            {
                                                bool bStart = GeomOperation.GetRelativePosition(element.Segment, elementCutStart.Item1.Segments.Last().EndPoint, out relativeStart, 0.0001, 0.0001, false);
                                            }
                                            if (elementCutEnd != null)
                                            {
                                                bool bEnd = GeomOperation.GetRelativePosition(element.Segment, elementCutEnd.Item1.Segments.Last().EndPoint, out elementCuttEnd, 0.0001, 0.0001, false);
                                            }
                                            // The ratio comes from the first FE only but scales
                                            // every FE of this element. For example, cuts at 0.1
                                            // and 0.35 give 0.25, so an FE of length 2 advances
                                            // 0.5.
                                            lengthRatio = Math.Abs(elementCuttEnd - relativeStart);
                                            double startOffset = relativeStart * elementLength;
                                            // When the mesh starts past the element start, two
                                            // zero-valued points fill the gap. For example, with
                                            // length 4, element length 5 and relativeStart 0.1,
                                            // points are added at 4.0001 and 4.5.
                                            if (startOffset > 0)
                                            {
                                                copyBeamToLevelDrawData.AddShellBeamDrawData(length + 0.0001);
                                                copyBeamToLevelDrawData.AddShellBeamDrawData(startOffset + length);
                                                copyBeamToLevelDrawData.AddShellResultValues(0, new double[1]);
                                                copyBeamToLevelDrawData.AddShellResultValues(0, new double[1]);
                                            }
                                            length += relativeStart * elementLength;
                                            isFirstFe = false;
                                        }

                                        double feLength = fe.Length * lengthRatio;
                                        // Each returned tuple holds a relative position (Item1,
                                        // scaled by feLength and offset by length) and an array of
                                        // force components.
                                        informationForPostprocessingFiles.GetInternalForces(fe, 0, ref sectionResults);
                                        // The first section point is added here and again by the
                                        // loop below, so each FE's first position appears twice.
                                        Tuple<float, float[]> firstResult = sectionResults[0];
                                        copyBeamToLevelDrawData.AddShellBeamDrawData(firstResult.Item1 * feLength + length);
                                        double firstValue = GetForceValue(firstResult, source.ResultsDrawingSetup.InternalForce);
                                        copyBeamToLevelDrawData.AddShellResultValues(0, new double[] { firstValue });
                                        // The maximum absolute value over all members, elements
                                        // and section points sets the common scale.
                                        setup.DrawingSetup.Scale.MaxValue = Math.Max(Math.Abs(firstValue), setup.DrawingSetup.Scale.MaxValue);

                                        foreach (Tuple<float, float[]> sectionResult in sectionResults)
                                        {
                                            copyBeamToLevelDrawData.AddShellBeamDrawData(sectionResult.Item1 * feLength + length);
                                            double value = GetForceValue(sectionResult, source.ResultsDrawingSetup.InternalForce);
                                            copyBeamToLevelDrawData.AddShellResultValues(0, new double[] { value });
                                            setup.DrawingSetup.Scale.MaxValue = Math.Max(Math.Abs(value), setup.DrawingSetup.Scale.MaxValue);
                                        }

                                        // Advancing by feLength places the next FE's points after
                                        // this one.
                                        length += feLength;
                                    }

                                    // When the last FE ends before the element's end on the
                                    // member, two zero-valued points fill the remaining stretch up
                                    // to elementEndLength.
                                    double endLength = length;
                                    double elementEndLength = relativeEnd * memberLength;
                                    if (endLength < elementEndLength)
                                    {
                                        copyBeamToLevelDrawData.AddShellBeamDrawData(endLength + 0.0001);
                                        copyBeamToLevelDrawData.AddShellBeamDrawData(elementEndLength);
                                        copyBeamToLevelDrawData.AddShellResultValues(0, new double[1]);
                                        copyBeamToLevelDrawData.AddShellResultValues(0, new double[1]);
                                    }
                                }

                                resultsBeamDrawData3Ds.Add(copyBeamToLevelDrawData);
                            }
                        }

                        // Closed only after all reads, because GetInternalForces needs the files
                        // open.
                        informationForPostprocessingFiles.Close();
                        foreach (ResultsBeamDrawData3D item in resultsBeamDrawData3Ds)
                        {
                            // The range is set after the loop so that every diagram shares the
                            // final maximum and is drawn at the same scale.
                            item.SetValueRange(0.0, setup.DrawingSetup.Scale.MaxValue);
                            target.AddItem(item);
                            cache.Add(item);
                        }
                    }
                }
        }

        /// <summary>
        /// Picks one component by index: 0 N, 1 Qy, 2 Qz, 3 Mx, 4 My, 5 Mz. My and Mz are returned
        /// with their sign flipped, and any other value of the enum gives 0. Reading a moment needs
        /// at least six entries in Item2.
        /// </summary>
        private static float GetForceValue(Tuple<float, float[]> sectionResult, InternalForces1D internalForce) {
            switch (internalForce) {
            case InternalForces1D.My:
                return -sectionResult.Item2[4];
            case InternalForces1D.Mx:
                return sectionResult.Item2[3];
            case InternalForces1D.Mz:
                return -sectionResult.Item2[5];
            case InternalForces1D.N:
                return sectionResult.Item2[0];
            case InternalForces1D.Qz:
                return sectionResult.Item2[2];
            case InternalForces1D.Qy:
                return sectionResult.Item2[1];
            default:
                return 0f;
            }
        }
    }
}
