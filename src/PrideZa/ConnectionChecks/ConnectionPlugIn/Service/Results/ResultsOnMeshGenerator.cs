/*
 * Builds a ResultOnMesh from a connection's finite element results: node coordinates with one
 * scalar value each, 2D elements grouped per plate, and node displacements. GetResults first fills
 * drawing and check setups for the requested result type and load case. It then runs
 * LoadResultsCommand through LoadResults on the same ConItemFEM and reads the mesh and ResultsData
 * from it afterwards. Mesh node ids are 1-based while list positions are 0-based, so ids are
 * shifted by one in both directions.
 */
using AnalysisModel;
using CI.Geometry3D;
using GALVENO.Results.Presenter;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Results;
using SyneLin.OpenModel.Result;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service.Results;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service.Results
{
    public class ResultsOnMeshGenerator : IResultsOnMeshGenerator
    {
        /// <summary>
        /// Get results on mesh
        /// </summary>
        public ResultOnMesh GetResults(IConnectionInProject conInProject, ResultsCBFEM resultsCBFEM, ResultOnMeshType resultType, int idLoadCase, CancellationToken cancellationToken)
        {
            ConnectionDrawingSetup drawSetup = new ConnectionDrawingSetup()
            {
                SelectedPresentation = (eSelectedPresentation)resultType,
                Transparency = eConnectionTransparency.AllResutsModel,
                ActualIdLoadCase = idLoadCase,
                ResultNodesElements = eResultNodesElements.eNodes,
                SceneAction = eSceneAction.defaultAction,
                DrawMesh = true,
                AnalysisModelDeformed = true,
                AnalysisResultsReady = true,
                BoltForces = false,
                BucklingAnalysisResultsReady = false,
                DisplayLoad = true,
                DisplayMemberLabel = true,
                DisplayPlateLabel = false,
                DeformationIncrease = 10.0
            };
            CheckSetupData setup = new CheckSetupData()
            {
                CurrentExtremCaseItemData = 1,
                SelectedTable = CheckSetupData.TypeTable.Summary,
                ActualIdLoadCase = idLoadCase,
                ActualItemBucklingTable = 1
            };
            // The results command runs before ConItemFEM is read below, on the same objects that
            // are read afterwards.
            LoadResults(resultsCBFEM, drawSetup, setup);

            IConItemFEM con = resultsCBFEM.ConItemFEM;
            ResultOnMesh values = new ResultOnMesh();
            // Nodes and Value are filled in step, so Value[i] belongs to Nodes[i]. The node at
            // index 0 is looked up under node id 1.
            for (int i = 0; i < con.AnalysisModel.Nodes.Count; i++)
            {
                values.Nodes.Add(new double[] { con.AnalysisModel.Nodes[i].X, con.AnalysisModel.Nodes[i].Y, con.AnalysisModel.Nodes[i].Z });
                // GetValue scans every member and element for each node, so the cost grows with
                // nodes times elements.
                values.Value.Add(GetValue(con.ResultsData.Member2DResultsValue, i + 1));
            }

            foreach (var eleKeyVal in con.AnalysisModel.MapStructuralElem2D)
            {
                PlateElements plateElements = new PlateElements(con.AnalysisModel.MapStructuralElem2D.Count);
                plateElements.PlateUID = eleKeyVal.Key;
                values.PlatesElement.Add(plateElements);
                // A plate whose key also appears in MapWeldElements is marked as a weld, and every
                // other plate as a plate.
                plateElements.PlateType = con.AnalysisModel.MapWeldElements.ContainsKey(eleKeyVal.Key) ? StructuralPlateType.eWeld : StructuralPlateType.ePlate;
                foreach (IFemElement2D ele in eleKeyVal.Value)
                {
                    if (ele.IsQuad4)
                    {
                        // Element node ids are 1-based, so subtracting one turns them into indices
                        // into Nodes. For example, IdNode0 = 1 becomes index 0.
                        plateElements.Elements.Add(new FemElement(ele.IdNode0 - 1, ele.IdNode1 - 1, ele.IdNode2 - 1, ele.IdNode3 - 1));
                    }
                    else
                    {
                        // Elements that are not Quad4 are stored with three node indices.
                        plateElements.Elements.Add(new FemElement(ele.IdNode0 - 1, ele.IdNode1 - 1, ele.IdNode2 - 1));
                    }
                }
            }

            // When NodesDxyz is null, Displacement stays empty. Otherwise entries are added in the
            // enumeration order of NodesDxyz, and its keys are not used.
            if (con.ResultsData.NodesDxyz != null)
            {
                foreach (var disp in con.ResultsData.NodesDxyz)
                {
                    values.Displacement.Add(new double[] { disp.Value.X, disp.Value.Y, disp.Value.Z });
                }
            }

            return values;
        }
        
        /// <summary>
        /// Returns the first value found for nodeId across all members, searching the node results
        /// of every element for that id, and 0 when nothing matches.
        /// </summary>
        public static double GetValue(IDictionary<int, IMember2DResultValue> member2DResultsValue, int nodeId)
        {
            // The first match wins, so if several elements carry the same node id, the value
            // returned depends on the enumeration order of the dictionaries.
            foreach (var item in member2DResultsValue)
            {
                IMember2DResultValue member2DResultValue = item.Value;
                foreach (IElementResultValue elementResult in member2DResultValue.ElementResults.Values)
                {
                    INodeResult nodeResult;
                    if (elementResult.NodeResults.TryGetValue(nodeId, out nodeResult))
                    {
                        return nodeResult.Value;
                    }
                }
            }

            return 0;
        }

        private void LoadResults(ResultsCBFEM resultsCBFEM, ConnectionDrawingSetup drawSetup, CheckSetupData setup)
        {
            // Gathers the analysis models, FEM results, structural members, connection model and
            // both setups from resultsCBFEM into one command argument. IsFire is true only when
            // the header's analysis check is fire resistance.
            ResultsCommandArg argResults = new ResultsCommandArg
            {
                AnalysisModel = resultsCBFEM.ConItemFEM.AnalysisModel,
                AnalysisModelForStability = resultsCBFEM.ConItemFEM.AnalysisModelStability,
                DrawSetup = drawSetup,
                CheckSetup = setup,
                ConnectionAnalysisSetup = resultsCBFEM.PesistentData.ConnectionAnalysisSetup,
                ResultsData = resultsCBFEM.ConItemFEM.ResultsData,
                StructMembers2D = resultsCBFEM.ConItemFEM.StructMembers2D,
                ConnectionModel = resultsCBFEM.ConItemModel.ConnectionModel,
                SolverManager = resultsCBFEM.ConItemFEM.ResultManagerFEM,
                ConnectionCheckResults = resultsCBFEM.ResultsData,
                IsFire = resultsCBFEM.PesistentData.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eFireResistance
            };
            LoadResultsCommand loadResultsCommand = new LoadResultsCommand();
            loadResultsCommand.Execute(argResults);
        }
    }
}
