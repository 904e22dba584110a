using System;
using System.Collections.Generic;
using System.Linq;
using CI.BasicTypes;
using SyneLin.Common;
using SyneLin.LibCss;
using SyneLin.LibMaterials;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Result;
using CI.Geometry;
using CI.Loads;
using CI.ApplicationSettings;
using CI.GlobalVariables;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.MathX;
using GALVENO.StructModel.Algorithms;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using StructuralModelTools;
using GALVENO.StructModel.Structure;
using CI.GUI;
using CI.GUI.ConnectionPlugIn.LibCommandModel;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using PrideZa.ConnectionChecks.Interfaces.Data;
using PrideZa.Citations;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using PrideZa.Utils.Plugin;
using PrideZa.ConnectionChecks.CBFEM;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Connection new system check settings interface
	/// </summary>
	public interface IConItemChecks
	{

		/// <summary>
		/// instance of code bridge reference
		/// </summary>
		AnalysisModelCreatorConnection.ICodeBridge CodeBridge { get; }

		/// <summary>
		/// Check the Analysis results are ready
		/// </summary>
		/// <param name="actualIdLoadCase"></param>
		/// <returns></returns>
		bool AnalysisResultsReady(int actualIdLoadCase);

		/// <summary>
		/// Check that results for all LC exists
		/// </summary>
		/// <returns></returns>

		bool AnalysisResultsReadyAll();

		/// <summary>
		/// Tells whether results exist for the given filtered calculation cases.
		/// </summary>
		bool ResultsFound(IDictionary<int, SyneLin.Connections.Model.ConnectionCalcCase> calcCasesFiltered);

		void SetCheckResultAnalysis(Dictionary<int, AnalysisCheckResData> analysis, IDictionary<int, SyneLin.Connections.Model.ConnectionCalcCase> calcCasesFiltered, IConnectionSetup connectionSetup);


		/// <summary>
		/// Checks results
		/// </summary>
		/// <param name="setup"></param>
		/// <returns></returns>
		CheckResultsData GetCheckResultsDataNonconformity(CheckSetupData setup);


		/// <summary>
		/// Builds check results for the given setup; GetCheckResultsDataNonconformity gives the
		/// nonconformity variant.
		/// </summary>
		CheckResultsData GetCheckResultsData(CheckSetupData setup);

		/// <summary>
		/// Evaluating uncoiled welds
		/// </summary>
		/// <param name="connectionSetup"></param>
		/// <param name="weld"></param>
		/// <param name="weldBeamPairs"></param>
		/// <returns></returns>
		bool AverageUncoiled(IConnectionSetup connectionSetup, IWeld weld, IDictionary<IWeld,IConnectedBeam> weldBeamPairs);

		/// <summary>
		/// Tells whether the given edge beam is cold formed.
		/// </summary>
		bool IsColdFormed(IConnectedBeam edgeBeam);

		bool BeamUncoiled(IWeld weld, IDictionary<IWeld, IConnectedBeam> weldBeamPairs);

		/// <summary>
		/// Unlike BeamUncoiled, this takes a pair of beams for each weld.
		/// </summary>
		bool CanCollect(IWeld weld, IDictionary<IWeld, Tuple<IConnectedBeam, IConnectedBeam>> weldBeamPairs);

		/// <summary>
		/// Method GetCostEstimation.
		/// </summary>
		/// <returns></returns>
		ConModeler.ConnectionPlugIn.DataContract.CostEstimationData.CostEstimationResults GetCostEstimation();

		PrideZa.ConnectionChecks.Service.PrequalifiedConnections.IPrequalifiedConnectionResults GetPrequalifiedConnectionResults();

		/// <summary>
		/// Weld forces keyed by two integer ids, each holding an array of force components.
		/// </summary>
		IDictionary<int, IDictionary<int, float[]>> GetWeldForces();

		/// <summary>
		/// For weld design and another of the connection calculation
		/// It uses cutting of the solid
		/// </summary>
		/// <param name="analysisModel"></param>
		/// <param name="connectionModel"></param>
		/// <returns>Forces in cutting planes in form of the filling the dictionary </returns>
		IDictionary<int, IDictionary<int, float[]>> ReadWeldForces(AnalysisModel.IAnalysisModel analysisModel, IConnectionModel connectionModel);

		/// <summary>
		/// returns compound forces of all weld forces
		/// </summary>
		/// <param name="weldForces"></param>
		/// <returns></returns>
		double[] GetGlobalWeldForces(IDictionary<int, IDictionary<int, float[]>> weldForces);

		/// <summary>
		/// Load the results coming from femteka
		/// </summary>
		/// <param name="outputFiles"></param>
		/// <param name="projectPathRoot"></param>
		void EvaluateResults(IEnumerable<PrideZa.FemSolverAbstraction.Model.CalculationOutput> outputFiles, string projectPathRoot);

		/// <summary>
		/// Return class for area calculations
		/// </summary>
		/// <returns></returns>
		SyneLin.ConnectionCalculator.CrtBlockSupportAreas.ICrtBlockSupportAreaCalculator SupportingAreaCalculator();

		/// <summary>
		/// Chain buckling verifications and check
		/// </summary>
		/// <param name="resData"></param>
		/// <param name="setup"></param>
		/// <returns></returns>
		CheckResultsData GetCheckResultsDataBuckling(CheckResultsData resData, CheckSetupData setup);
	}
}
