using AnalysisModel;

using AnalysisModelCreatorConnection;

using CI.K2Solver;

using ConModeler.ConnectionPlugIn.App.Calculation;
using ConModeler.ConnectionPlugIn.Service.Tools;

using SyneLin.ConnectionCalculator.FireDesign;

using PrideZa.Diagnostics.Checks;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Analysis executor
	/// </summary>
	public class AnalysisExecutorTotal : AnalysisExecutor
	{
		/// <summary>
		/// default constructor
		/// </summary>
		/// <param name="solverService"></param>
		/// <param name="conItemFEM"></param>
		/// <param name="cancellationToken"></param>
		/// <param name="fireDesignService"></param>
		public AnalysisExecutorTotal(
			IConFemSolverService solverService,
			IConItemFEM conItemFEM,
			CancellationToken cancellationToken,
			IFireDesignService fireDesignService )
			: base(solverService, conItemFEM, cancellationToken, fireDesignService)
		{

		}

		/// <summary>
		/// Validate the model with plastic analysis on the added operations
		/// </summary>
		/// <param name="silent"></param>
		/// <param name="solverTasks"></param>
		/// <returns></returns>
		public bool PlasticAnalysisTotalCapacity(bool silent, out List<FemSolverServiceTask> solverTasks)
		{
			bool isSuccess = true;
			solverTasks = new List<FemSolverServiceTask>();

			IDictionary<int, string> nasPathsTotal = null;
			if(!PrepareTasksForTotalAnalysis(ref solverTasks, ref nasPathsTotal)) {
				return false;
			}

			// solve total task		
			SolverService.RunAnalysis(solverTasks, silent).WaitOnNonUiThread();

			foreach(FemSolverServiceTask femTask in solverTasks) {
				// A task whose status has bit 0x40000000 set counts as failed; one such task stops
				// the stress rerun.
				if(((int)femTask.SolverTaskStatus.CurrentStatus & 0x40000000) > 0) {
					isSuccess = false;
					break;
				}
			}

			// On solver failure the method still returns true; only preparation or model-check
			// failure returns false.
			if(isSuccess) {
				//plasticity factors
				var totalFactors = TotalFactors( nasPathsTotal, ConItemFEM.AnalysisModelTotal, ConItemFEM, 1.0);

				//run plasticity with such factors
				// Change analysis check to stress for total analysis
				var backup = ConnItem.DataWs.HeaderData.AnalysisCheck;
                // The rerun must check stresses, so the check type is switched only for its
                // duration and restored right after.
                ConnItem.DataWs.HeaderData.AnalysisCheck = ConnectionHeaderData.AnalysisCheckType.eStress;
				
				RunPlastictyTotalValues(silent, totalFactors);

                // This restore is not reached if the rerun throws, leaving the check type as
                // eStress.
                ConnItem.DataWs.HeaderData.AnalysisCheck = backup;
            }

			// Results are marked unloaded so later readers reload from the newly written output.
			ConItemFEM.ResultsLoaded = false;
			return true;
		}

		/// <summary>
		/// Determines total factors for given analysis models
		/// </summary>
		/// <param name="nasPathsTotal"></param>
		/// <param name="analysisModel"></param>
		/// <param name="conItemFem"></param>
		/// <param name="increaseFactor"></param>
		/// <returns></returns>
		public static IDictionary<int, double> TotalFactors(IDictionary<int, String> nasPathsTotal, IAnalysisModel analysisModel,  IConItemFEM conItemFem, double increaseFactor)
		{
			IDictionary<int, double> totalFactors = new Dictionary<int, double>(nasPathsTotal.Count);

			// iterate over all load combination
			foreach(var namFilePath in nasPathsTotal) {
				// set path for load the FEM results
				analysisModel.Directory = Path.GetDirectoryName(namFilePath.Value);

				// Combinations whose solver status cannot be read, or which report no load
				// factors, are left out of the result, so it may hold fewer keys than
				// nasPathsTotal.
				if(analysisModel.SolverStatus(out var status)) {
					var loadFactors = conItemFem.GetLoadFactors(analysisModel);
					if(loadFactors.Any()) {
						// The last load factor reached is taken, scaled by increaseFactor; with
						// last factor 0.85 and increase 1.0 the total factor is 0.85.
						var totalFactor = increaseFactor * loadFactors[loadFactors.Count - 1];
						totalFactors.Add(namFilePath.Key, totalFactor);
					}
				}
			}

			return totalFactors;
		}

		#region Private tools

		/// <summary>
		/// Run this method if you want to run the tasks with plasticitys
		/// </summary>
		/// <param name="silent"></param>
		/// <param name="totalFactors"></param>
		public bool RunPlastictyTotalValues(bool silent, IDictionary<int, double> totalFactors)
		{
			var solverTasksWithPlasticity = new List<FemSolverServiceTask>();
			if(!PrepareTasksForPlasticAnalysisProcess(ref solverTasksWithPlasticity, totalFactors)) {
				return false;
			}

			SolverService.RunAnalysis(solverTasksWithPlasticity, silent).WaitOnNonUiThread();

			bool isSuccess = false;
			foreach(FemSolverServiceTask femTask in solverTasksWithPlasticity) {
				// The flag here means a failed task was found, so the return value is inverted to
				// report success.
				if(((int)femTask.SolverTaskStatus.CurrentStatus & 0x40000000) > 0) {
					isSuccess = true;
					break;
				}
			}

			return !isSuccess;
		}

		/// <summary>
		/// It creates tasks for the total analysis
		/// </summary>
		/// <param name="solverTasks"></param>
		/// <param name="nasPathsTotal"></param>
		public bool PrepareTasksForTotalAnalysis(ref List<FemSolverServiceTask> solverTasks, ref IDictionary<int, String> nasPathsTotal)
		{
			// Old total results are deleted first so stale files from a previous run are never
			// read as factors.
			ConItemFEM.DeleteResultsTotal();

			if(ConItemFEM.AnalysisModelTotal == null) {
				ConItemFEM.AnalysisModelTotal = new AnalysisModelK2();
			}

			ConnectionEditorAnalysis connectionEditorAnalysis = new ConnectionEditorAnalysis(ConnItem.ConnectionID, ConnItem.ProjectPathRoot, false);

			ConnectionSetupHelper.SetMeshData(ConItemFEM.AnalysisModelTotal, ConnItem.ConnectionAnalysisSetup, ConnItem.DataWs);

			// When the model check fails, no analysis models or tasks are created and solverTasks
			// is left unchanged.
			if(!ConnectionModelChecker.CheckModelForAnalysis(this.ConItemFEM.ConItemModel.ConnectionModel,
																													ConnItem.ConnectionAnalysisSetup,
																													ConnItem.DataWs,
																													this.ConItemFEM.CalcCases,
                                                                                                                    ConItemFEM.ConItemModel.ScriptContext.NonConformityIssues)) {
				return false;
			}

			// fireMembers is filled by reference during model creation and is not used afterwards.
			IList<GALVENO.StructModel.Structure.IMember2D> fireMembers = null; ;
			nasPathsTotal = connectionEditorAnalysis.CreateModelsForPlasticAnalysis(this.ConItemFEM.ConItemModel.ConnectionModel, 
				ConItemFEM.AnalysisModelTotal, this.ConItemFEM.CalcCases, null, ref fireMembers, cancellationToken, fireDesignService, ConnItem.ConnectionAnalysisSetup, ConnItem.DataWs.HeaderData.CodeDependentData);

			FillSolverTasks(nasPathsTotal, ref solverTasks);
			return true;
		}

		#endregion

	}
}
