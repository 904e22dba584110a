/*
 * Turns finite-element results for a connection into check data. It builds a local coordinate
 * system for a bolt from its 1D element, and measures how far a bolt is from plate edges and from
 * neighbouring bolts along that system's axes. It reads bolt end forces through the shared
 * resultData and conItemFEM fields. SetCheckResultTotal and SetCheckResultLoadLevels walk the
 * filtered load cases, point the analysis model's Directory at each case's result folder, and read
 * results only when the solver status reports success. The total pass records the last load factor
 * and a load–strain curve per case; the load-level pass collects weld criteria, scales them to the
 * weld limits and regroups them by weld.
 */
using CI;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel.Structure;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ResultsConnection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ConModeler.ConnectionPlugIn
{
    public partial class CheckDispatcher
    {
        /// <summary>
        /// Builds a coordinate system at origin whose first axis is the shear direction from vec's
        /// Y and Z components, with X dropped, taken in the element's local frame and mapped to
        /// global coordinates; the second axis is direction * locala. Returns null when the part
        /// has no mapped 1D elements or either end node is missing from MapedNodes.
        /// </summary>
        private Matrix44 BoltShearSystem(int partUniqueId, AnalysisModel.IAnalysisModel analysisModel, float[] vec, IPoint3D origin)
        {
            if(analysisModel.MapStructuralElem1D.TryGetValue(partUniqueId, out IList<AnalysisModel.IFemElement1D> elements))
            {
                // Only the first element of the part is used, and the list must be non-empty or
                // indexing throws.
                var bt = elements[0];
                Vector3D vt = new Vector3D(0, vec[1], vec[2]);

                if(analysisModel.MapedNodes.TryGetValue(bt.IdBeginNode, out var bp1) && analysisModel.MapedNodes.TryGetValue(bt.IdEndNode, out var bp2))
                {
                    // The element axis from begin node to end node, together with the element's
                    // stored DirectionX/Y/Z, defines the frame used to lift the shear vector into
                    // global coordinates.
                    Vector3D direction = GeomOperation.Subtract(bp2, bp1).Normalize;
                    Vector3D localX = new Vector3D(bt.DirectionX, bt.DirectionY, bt.DirectionZ);
                    Matrix44 matrix = new Matrix44(direction, localX);
                    // The shear vector is normalized before the transform, so only its direction
                    // in the local Y-Z plane matters; e.g. vec = {5, 3, 4} gives local (0, 0.6,
                    // 0.8).
                    Vector3D vtLocal = new Vector3D(0, vt.DirectionY, vt.DirectionZ);
                    Vector3D locala = ((IMatrix44)matrix).TransformToGCS(vtLocal.Normalize);
                    Vector3D locala2 = direction * locala;
                    return new Matrix44(origin, locala, locala2);
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the nearest plate edge ahead of the bolt along its local +X axis by intersecting a
        /// probe segment with every outline edge expressed in boltLCS, and returns that distance in
        /// e1.
        /// </summary>
        private bool GetEdgeInBearingDirectionX(
            IPlate plate, int partUniqueId, Matrix44 boltLCS, 
            Dictionary<int, IPoint3D> boltlocations, out double e1)
        {
            e1 = 0;
            var boltLocation = boltlocations[partUniqueId];
            var origin = new Point3D(0, 0, 0);
            // The probe runs 3 units from the bolt origin along local +X, so edges farther away
            // are never found.
            IPoint3D point3D = new Point3D(3, 0, 0);
            ILineSegment3D lineSegment1 = new LineSegment3D(origin, point3D);
            // Arcs in the outline are split into straight pieces (parameter 10), so each edge can
            // be intersected as a line segment.
            var outline = GeomOperation.GetDividedArcSegments(plate.Geometry.Outline, 10);
            foreach (var segment in outline.Segments)
            {
                IPoint3D p1 = new Point3D(segment.StartPoint);
                IPoint3D p2 = new Point3D(segment.EndPoint);
                p1 = boltLCS.TransformToLCS(p1);
                p2 = boltLCS.TransformToLCS(p2);
                
                // Dropping Z projects the edge onto the bolt's local XY plane, so the probe can
                // still cross edges that do not lie exactly at local Z = 0.
                p1.Z = 0;
                p2.Z = 0;
                var edgeSeg = new LineSegment3D(p1, p2);
                IPoint3D point = null;
                if (GeomOperation.IntersectSegment(lineSegment1, edgeSeg, ref point, 0.000000000001))
                {
                    if (point.X > 0)
                    {
                        // An e1 below 1e-6 means no edge has been found yet. The first hit sets it
                        // and later hits keep the nearest; e.g. crossings at X = 0.12 and 0.04
                        // leave e1 = 0.04.
                        if (e1 < 1e-6)
                        {
                            e1 = point.X;
                        }
                        else
                        {
                            e1 = Math.Min(e1, point.X);
                        }
                    }
                }
            }
            
            // Success needs a distance above 1e-2. A nearest edge at 0.005 leaves e1 = 0.005 but
            // returns false, and no intersection leaves e1 = 0 and returns false.
            return e1 > 1e-6 * 1e4;
        }

        /// <summary>
        /// Same edge search as the X variant, but along the bolt's local Y axis on both sides,
        /// returning the smaller absolute Y distance in e1.
        /// </summary>
        private bool GetEdgeInBearingDirectionY(IPlate plate, int partUniqueId, Matrix44 boltLCS, Dictionary<int, IPoint3D> boltlocations, out double e1)
        {
            e1 = 0;
            var boltLocation = boltlocations[partUniqueId];
            // The probe spans local Y from -2 to 2 through the bolt origin, so edges on either
            // side are found and compared by absolute Y.
            var origin = new Point3D(0, -2, 0);
            IPoint3D point3D = new Point3D(0, 2, 0);
            ILineSegment3D lineSegment1 = new LineSegment3D(origin, point3D);
            var outline = GeomOperation.GetDividedArcSegments(plate.Geometry.Outline, 10);

            foreach (var segment in outline.Segments)
            {
                IPoint3D p1 = new Point3D(segment.StartPoint);
                IPoint3D p2 = new Point3D(segment.EndPoint);
                p1 = boltLCS.TransformToLCS(p1);
                p2 = boltLCS.TransformToLCS(p2);

                p1.Z = 0;
                p2.Z = 0;
                var edgeSeg = new LineSegment3D(p1, p2);
                IPoint3D point = null;
                if (GeomOperation.IntersectSegment(lineSegment1, edgeSeg, ref point, 0.000000000001))
                {
                    var val = Math.Abs(point.Y);

                    // A hit exactly at Y = 0 is skipped; e.g. hits at Y = -0.03 and 0.05 give e1 =
                    // 0.03.
                    if (val > 0)
                    {
                        if (e1 < 1e-6)
                        {
                            e1 = val;
                        }
                        else
                        {
                            e1 = Math.Min(e1, val);
                        }
                    }
                }
            }
            return e1 > 1e-6 * 1e4;
        }

        /// <summary>
        /// Finds the nearest other bolt lying along the reference bolt's local Y axis, on either
        /// side, and returns its distance in p1. Neighbours are taken from boltlocations and must
        /// also appear in the grid.
        /// </summary>
        private bool GetBoltInBearingDirectionY(IFastenerGrid grid, int partUniqueId,  Matrix44 boltLCS, Dictionary<int, IPoint3D> boltlocations, out double p1) 
        { 
            p1 = 0;

            var boltLocation = boltlocations[partUniqueId];
            // Fasteners are indexed by UniqueId so a neighbour's diameter can be looked up by its
            // key in boltlocations. ToDictionary throws if two fasteners share an id, and
            // neighbours whose key is not in the grid are ignored.
            var dict = grid.Fasteners.ToDictionary(g => g.UniqueId);
            foreach (var pair in boltlocations)
            {
                if (pair.Key != partUniqueId)
                {
                    IPoint3D point3D = boltLCS.TransformToLCS(pair.Value);
                    // Only bolts in the reference bolt's local XY plane (|Z| within 0.001) count,
                    // and a bolt with Y ≈ 0 is not counted as lying along this axis.
                    if (point3D.Z.IsEqual(0, 0.001))
                    {
                        if (!point3D.Y.IsEqual(0, 0.001))
                        {
                            IConnector val = null;
                            if (dict.TryGetValue(pair.Key, out val))
                            {
                                // A neighbour lies on the local Y line when its X offset is under
                                // 0.49 of its own diameter. E.g. with diameter 0.02 the band is
                                // |X| < 0.0098, and a bolt at (0.005, -0.06) gives a distance of
                                // about 0.0602.
                                var diameter = val.Properties.Diameter * 0.49;
                                if (-diameter < point3D.X && point3D.X < diameter)
                                {
                                    var retval = Math.Sqrt(Math.Pow(point3D.Y, 2) + Math.Pow(point3D.X, 2));
                                    if (p1 < 1e-6)
                                    {
                                        p1 = retval;
                                    }
                                    else
                                    {
                                        p1 = Math.Min(p1, retval);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Uses the same 1e-6 "unset" sentinel and 1e-2 success threshold as the edge searches.
            return p1 > 1e-6 * 1e4;
        }

        /// <summary>
        /// Finds the nearest other bolt ahead of the reference bolt along its local +X axis and
        /// returns the distance in p1, using the same grid lookup and threshold as the Y variant.
        /// </summary>
        private bool GetBoltInBearingDirection(IFastenerGrid grid,int partUniqueId, 
        Matrix44 boltLCS, Dictionary<int, IPoint3D> boltlocations, out double p1)
        {
            p1 = 0;
           
            var boltLocation = boltlocations[partUniqueId];
            var dict = grid.Fasteners.ToDictionary(g => g.UniqueId);
            foreach (var pair in boltlocations)
            {
                if (pair.Key != partUniqueId)
                {
                    IPoint3D point3D = boltLCS.TransformToLCS(pair.Value);
                    if (point3D.Z.IsEqual(0, 0.001))
                    {
                        // Unlike the Y variant, only neighbours ahead on local +X (X > 0.001) are
                        // considered.
                        if (point3D.X > 0.001)
                        {
                            IConnector val = null;
                            if (dict.TryGetValue(pair.Key, out val))
                            {
                                var diameter = val.Properties.Diameter*0.49;
                                // The neighbour must sit within 0.49 of its own diameter of the
                                // local X line, measured in Y.
                                if (-diameter < point3D.Y && point3D.Y < diameter)
                                {
                                    var retval = Math.Sqrt(Math.Pow(point3D.Y, 2) + Math.Pow(point3D.X, 2));
                                    if (p1 < 1e-6)
                                    {
                                        p1 = retval;
                                    }
                                    else
                                    {
                                        p1 = Math.Min(p1, retval);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return p1 > 1e-6 * 1e4;
        }

        /// <summary>
        /// Gets bolt forces
        /// </summary>
        IDictionary<int, IList<float[]>> GetBoltMemberForces(AnalysisModel.IAnalysisModel analysisModel)
        {
            
            // The returned map stays empty when no member result provider is available.
            var boltForces = new Dictionary<int, IList<float[]>>();
            // The selection is rebuilt from scratch with one member per bolt created from the
            // analysis model. Together with TypeResults.Member, these settings are handed to the
            // provider below and passed to ReadResultsConnection.
            resultData.ResultsSettings.SelectionItemList.ClearUI(true);
            IDictionary<int, IMember1D> bolts = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.CreateMembersFromAm(analysisModel);
            foreach (var item in bolts)
            {
                resultData.ResultsSettings.SelectionItemList.AddItemToSelectionUI(item.Value);
            }

            resultData.ResultsSettings.TypeResults = TypeResults.Member;
            var femResultsProvider = conItemFEM.ResultManagerFEM.GetResultProvider(null, TypeResults.Member);
            resultData.ClearValues();
            if (femResultsProvider != null)
            {
                femResultsProvider.ResultsSettings = resultData.ResultsSettings;
                // Temporary results from earlier reads are cleared before this model is read.
                // Extremes are prepared on resultData before BeamEndForces uses it.
                femResultsProvider.ClearTemporaryResultsInProvider();
                femResultsProvider.ReadResultsConnection(resultData.ResultsSettings, analysisModel, conItemFEM.ResultManagerFEM);
                resultData.PrepareExtremes();
                var membersForces = new Dictionary<int, IList<float[]>>();
                // BeamEndForces fills membersForces keyed by member id, and those lists are copied
                // into the returned map unchanged.
                ResultsBeamDataCreator.BeamEndForces(analysisModel, bolts, resultData, femResultsProvider, membersForces);

                foreach (var p in membersForces)
                {
                    var memberId = p.Key;
                    var forces = p.Value;
                    boltForces.Add(memberId, forces);
                }
            }

            return boltForces;
        }

        /// <summary>
        /// Converts the fastener grid to its simple form and delegates bolt data creation with the
        /// given flags and the ids of plates without connections.
        /// </summary>
        private BoltData CreateBoltData(IConnectorProperties boltProperties, IFastenerGrid cng, bool isbp, bool applyBetapInfluence, IList<int> plateNotConnected)
        {
            return AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.CreateBoltData(boltProperties, ConnectorGridExtensions.ToSimpleConnectorGrid(cng), isbp, applyBetapInfluence, plateNotConnected);
        }

        /// <summary>
        /// Gets ids of plates without any welds and anchors
        /// </summary>
        internal static IList<int> GetPlateNotConnected(IConnectionModel connectionModel)
        {
            return AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetPlateNotConnected(connectionModel);
        }

        /// <summary>
        /// Fills checkData.TotalCapacity with one entry per filtered load case, using the total
        /// analysis result folder of each case. The entry records the reached load factor, the pass
        /// or fail state, the solver message and the load–strain curve.
        /// </summary>
        public void SetCheckResultTotal(CheckResultsData checkData, IConnectionSetup connectionSetup,
            IDictionary<int, ConnectionCalcCase> calcCasesFiltered, IConItemFEM connItemFEM, IConItemChecks connItemChecks)
        {
            var analysisPath = ConnectionEditorAnalysis.GetNasPathTotal(nasPaths, conItemFEM.AnalysisModel.FileNameNoExt);
            // TotalCapacity is replaced, so entries from a previous call are discarded.
            checkData.TotalCapacity = new Dictionary<int, AnalysisCheckResData>();

            foreach (var p in calcCasesFiltered)
            {
                var name = p.Value.Name;
                var loadCaseId = p.Key;
                var data = new AnalysisCheckResData();
                data.LoadCase = name;
                data.Name = name;
                data.LoadCaseId = loadCaseId;
                // The entry is added before the path lookup, so a case without a total analysis
                // path still appears with default values.
                checkData.TotalCapacity.Add(loadCaseId, data);
                var analysisPathLoadCase = string.Empty;
                if (analysisPath.TryGetValue(loadCaseId, out analysisPathLoadCase))
                {
                    // Directory is switched to the case's result folder for the solver status and
                    // factor reads, then set back to the saved value at the end of the block.
                    var orig = connItemFEM.AnalysisModel.Directory;
                    connItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(analysisPathLoadCase);
                    if (connItemFEM.AnalysisModel.SolverStatus(out AnalysisModel.ISolverStatus status))
                    {
                        data.AppliedLoadPercentage = 1;
                        data.CriticalLoadCoeff = 0;
                        data.CheckStatus = true;
                        data.Message = string.Empty;
                        var factors = conItemFEM.GetLoadFactors(connItemFEM.AnalysisModel);
                        if (factors.Any())
                        {
                            // The last load factor is the share of load reached. E.g. factors
                            // {0.25, 0.5, 0.8} give 0.8 and a failed check, while a final factor
                            // of 1.0 keeps CheckStatus true.
                            data.AppliedLoadPercentage = factors[factors.Count - 1];
                            if (data.AppliedLoadPercentage < 1)
                            {
                                data.CheckStatus = false;
                            }

                            // The curve and strain maxima are filled only when factors exist;
                            // otherwise the entry keeps 1, true and an empty message.
                            SetTotalDataPoints(data.Points, connItemFEM.AnalysisModel, factors, out double eps, out double epsWeld);
                            data.MaxPlateEps = eps;
                            data.MaxWeldEps = epsWeld;
                        }
                    }
                    else
                    {
                        // When the solver status fails, the entry records zero load and the
                        // solver's message.
                        data.AppliedLoadPercentage = 0;
                        data.CheckStatus = false;
                        data.Message = status.Message;
                    }

                    connItemFEM.AnalysisModel.Directory = orig;
                }
            }
        }

        /// <summary>
        /// Builds the load–strain curve from the total criteria files: one point per load step,
        /// with the largest criterion value on X and the load factor on Y. It also returns the
        /// plate and weld maxima of the last step.
        /// </summary>
        private void SetTotalDataPoints(IList<CI.GiCL2D.Point2D> points, AnalysisModel.IAnalysisModel analysisModel,
            IList<double> factors, out double maxPlateEps, out double maxWeldEps)
        {
            IList<double> epsilons = new List<double>(factors.Count);

            var crfTotal = new SolverK2Files();
            crfTotal.OpenCriteriaFilesTotal(analysisModel, factors.Count);
            // epsilons receives one maximum value per load step and must hold at least
            // factors.Count entries for the loop below.
            crfTotal.GetMaxCriteriaValuesAllLCS(analysisModel, epsilons, factors.Count);
            crfTotal.GetMaxCriteriaValuesLastLCS(analysisModel, factors.Count, out maxPlateEps, out maxWeldEps);

            // The curve starts at the origin. E.g. factors {0.5, 1.0} and maxima {0.002, 0.01}
            // give (0,0), (0.002,0.5), (0.01,1.0).
            CI.GiCL2D.Point2D pt = new CI.GiCL2D.Point2D(0, 0);
            points.Add(pt);
            for (int j = 0; j < factors.Count; j++)
            {
                double lc = factors[j];
                CI.GiCL2D.Point2D p = new CI.GiCL2D.Point2D(epsilons[j], lc);
                points.Add(p);
            }

            // The criteria files opened above are closed only after all reads are done.
            crfTotal.CloseCriteriaFiles();
        }

        /// <summary>
        /// For each filtered load case with a capacity result at the ML1 limit and a successful
        /// solver status, adds a WeldDataLoadLevel holding the load factors and the weld criteria
        /// scaled to the weld limits, grouped by weld key.
        /// </summary>
        public void SetCheckResultLoadLevels(CheckResultsData connectionResultData, IConnectionSetup connectionSetup, IDictionary<int, ConnectionCalcCase> calcCasesFiltered)
        {
            var analysisPath = ConnectionEditorAnalysis.GetNasPathCapacity(nasPaths, conItemFEM.AnalysisModel.FileNameNoExt, ConnectionEditorAnalysis.CapacityLimit.CapacityML1);
            // This maps each proper weld plate id to its side flag, used below to translate weld
            // result items into criteria keys.
            var weldsSide = GetMappedWeldsSide();
            foreach (var p in calcCasesFiltered)
            {
                var loadCaseId = p.Key;
                if (analysisPath.TryGetValue(loadCaseId, out string value))
                {
                    // Directory is pointed at the case's result folder before the solver status
                    // and criteria are read.
                    conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(value);
                    if (conItemFEM.AnalysisModel.SolverStatus(out AnalysisModel.ISolverStatus status))
                    {
                        IList<double> factors = GetLoadFactors(loadCaseId, analysisPath, conItemFEM.AnalysisModel);

                        // Criteria are keyed by proper weld plate id. Each value holds inner lists
                        // with one float array per load step.
                        IDictionary<int, IDictionary<int, IList<float[]>>> weldCriterias = ReadWeldCriteria(
                            conItemFEM, ConnectionModel,
                            factors);
                        // Values are scaled in place against the weld limits before being
                        // regrouped.
                        UpdateToRelValues(weldCriterias, factors, conItemFEM.AnalysisModel);

                        var data = new WeldDataLoadLevel();

                        var retWeldCriterias =
                            new Dictionary<int, IDictionary<int, IList<float[]>>>(weldCriterias.Count);
                        foreach (var weldPair in connectionResultData.Welds)
                        {
                            var weldResult = weldPair.Value;
                            // weldsSide must contain every key of connectionResultData.Welds, or
                            // the indexer throws.
                            var sideBetweenMaterial = weldsSide[weldPair.Key];
                            foreach (var item in weldResult.Items)
                            {
                                var plateId = item;
                                // Each plate id of the weld result is mapped, with the side flag,
                                // to the id under which its criteria are stored.
                                int proper = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetProperWeldPlateId(plateId, sideBetweenMaterial);
                                if (weldCriterias.TryGetValue(proper, out IDictionary<int, IList<float[]>> criteriaTuple))
                                {
                                    // The first matching inner dictionary is stored by reference.
                                    // Later matches for the same weld add their entries into that
                                    // same instance, so inner keys must differ across a weld's
                                    // items.
                                    if (retWeldCriterias.TryGetValue(weldPair.Key, out IDictionary<int, IList<float[]>> dc))
                                    {
                                        foreach (var a in criteriaTuple)
                                        {
                                            dc.Add(a);
                                        }
                                    }
                                    else
                                    {
                                        retWeldCriterias.Add(weldPair.Key, criteriaTuple);
                                    }
                                }
                            }
                        }

                        data.WeldCriterias = retWeldCriterias;
                        data.Factors = factors;
                        connectionResultData.WeldsDataLoadLevels.Add(loadCaseId, data);
                    }
                }
            }
        }

        /// <summary>
        /// Maps each proper weld plate id to the side flag used to derive it. A tandem weld
        /// contributes ids for both sides, and other welds contribute one id.
        /// </summary>
        private IDictionary<int, bool> GetMappedWeldsSide()
        {
            IDictionary<int, bool> result = new Dictionary<int, bool>();
            foreach (var weld in ConnectionModel.Welds)
            {
                IWeld value = weld.Value;
                if (value == null)
                {
                    continue;
                }

                // A Tandem weld is welded on both sides, so both the true-side and false-side ids
                // are registered.
                bool twoside = value.WeldType.HasFlag(WeldTypeCode.Tandem);
                if (twoside)
                {
                    int properSide1 = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetProperWeldPlateId(value.UniqueId, true);
                    result.Add(properSide1, true);

                    int properSide2 = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetProperWeldPlateId(value.UniqueId, false);
                    result.Add(properSide2, false);
                }
                else
                {
                    // For a one-sided weld, the Side2 flag selects which side's id is produced.
                    bool side = value.WeldType.HasFlag(WeldTypeCode.Side2);
                    int proper = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetProperWeldPlateId(value.UniqueId, side);
                    // Dictionary.Add throws on a repeated id, so ids from different welds and
                    // sides must not collide.
                    result.Add(proper, side);
                }
            }

            return result;
        }

        /// <summary>
        /// Scales weld criteria in place, for every load step, against the limits of that weld:
        /// column 0 by Item1 and column 1 by Item2.
        /// </summary>
        private void UpdateToRelValues(IDictionary<int, IDictionary<int, IList<float[]>>> weldCriterias, 
            IList<double> factors, AnalysisModel.IAnalysisModel analysisModel)
        {
            foreach (var weldCriteria in weldCriterias)
            {
                var weldLimits = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.WeldLimit(weldCriteria.Key, analysisModel);
                // Each inner list must hold at least factors.Count rows. E.g. a row {180, 90} with
                // limits (360, 300) becomes {0.5, 0.3}. Because this is float division, a zero
                // limit yields infinity or NaN rather than an exception.
                for (int i = 0; i < factors.Count; i++)
                {
                    foreach (var side in weldCriteria.Value.Values)
                    {
                        side[i][0] /= (float)weldLimits.Item1;
                    }
                    foreach (var side in weldCriteria.Value.Values)
                    {
                        side[i][1] /= (float)weldLimits.Item2;

                    }
                }
            }
        }
    }
}
