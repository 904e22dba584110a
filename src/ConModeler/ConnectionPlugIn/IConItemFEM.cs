using System;
using System.Collections.Generic;
using System.Linq;
using CI.ConLocString; 
using CI.Geometry3D;
using CI.Geometry;
using CI.SubWSProxy;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Algorithms;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure.Utils.Basic;
using CI.Material;
using CI.PropellersProc;
using CI.GlobalVariables;
using GALVENO.StructModel.Structure.Utils.Combinations.Basic;
using CI.GUI;
using CI.ServicesCommon;
using CI.MathX; 
using OpenModel = SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using CI.Enum_SAS; 
using SyneLin.OpenModel.Result;
using CI.BasicTypes;
using AnalysisModel;
using CI.CrossSection;
using CI.GUI.ConnectionPlugIn.Component;
using CI.LocStrings;
using CI.WadPlugIn;
using AnalysisModelCreatorConnection;
using PrideZa.Citations;
using SyneLin.Connections.Model;
using ConnectionEditorAnalysis;
using PrideZa.Translation;
using PrideZa.FemSolverAbstraction;
using ConModeler.ConnectionPlugIn.Checks;
using ConModeler.ConnectionPlugIn.FeaItemCreator;
using Unity;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionChecks.CBFEM;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Needed components for managing the scneFEM of the connection
	/// </summary>
	public interface IConItemFEM: IDisposable
	{
		/// <summary>
		/// Model of connection
		/// </summary>
		IConItemModel ConItemModel { get; }

		/// <summary>
		/// connection data provider
		/// </summary>
		IConnItemPersitence ConnItemPersitence { get; }

		/// <summary>
		///	Load cases added to project
		/// </summary>
		Dictionary<int, SyneLin.Connections.Model.ConnectionCalcCase> CalcCases { get; }

		/// <summary>
		/// Gets or sets the nas paths.
		/// </summary>
		/// <value>
		/// The nas paths.
		/// </value>
		IDictionary<int, string> NasPaths { get; set; }


		/// <summary>
		/// Analysis model for ultimate limit state checks
		/// </summary>
		AnalysisModel.IAnalysisModel AnalysisModel { get; set; }

		/// <summary>
		/// Analysis model for initial stability
		/// </summary>
		AnalysisModel.IAnalysisModel AnalysisModelStability { get; set; }
		
		/// <summary>
		/// total capacity
		/// </summary>
		AnalysisModel.IAnalysisModel AnalysisModelTotal { get; set; }

		/// <summary>
		/// initial stiffness
		/// </summary>
		AnalysisModel.IAnalysisModel AnalysisModelStiffness { get; set; }

		/// <summary>
		/// Result manager of the FE solver for this connection item.
		/// </summary>
		GALVENO.Results.ISolverResultManager ResultManagerFEM { get; } 
		
		GALVENO.Results.Presenter.IResultsData ResultsData { get; }	

		/// <summary>
		/// True when results oc connection items are ready and loaded
		/// </summary>
		bool ResultsLoaded { get; set; }

		/// <summary>
		/// 2D members of the structural model used by the analysis.
		/// </summary>
		IList<IMember2D> StructMembers2D { get; set; }

		AnalysisModelCreatorConnection.ICodeBridge CodeBridge { get; }


		/// <summary>
		/// InicCDF
		/// </summary>
		void Initialize();

		/// <summary>
		/// Computes resistances as internal force data.
		/// </summary>
		List<InternalForcesData> CalcResistances();

		/// <summary>
		/// Created LC renerated
		/// </summary>
		void FullRegenerateCalcCases();

		/// <summary>
		/// Returns the My value used as the capacity design property.
		/// </summary>
		double GetCapacityDesignPropertyMy();

		/// <summary>
		/// Get the certified converted member
		/// </summary>
		/// <returns></returns>
		IConnectedBeam GetAnalysedMember();

		/// <summary>
		/// Clear results
		/// </summary>
		void DeleteResults();

		/// <summary>
		/// Remove buckling results from result nodel
		/// </summary>
		void DeleteResultsBuckling();

		/// <summary>
		/// Clears only the total capacity results.
		/// </summary>
		void DeleteResultsTotal();

		/// <summary>
		/// Clears capacity results for the given capacity limit only.
		/// </summary>
		void DeleteResultsCapacity(CapacityLimit capacityLimit);

		/// <summary>
		/// any evaluation different from plstic-fracture
		/// </summary>
		/// <returns></returns>
		bool IsStiffnessEvaluation();

		/// <summary>
		/// Checked by PlasticFEAnalysis before the machine learning and default modes.
		/// </summary>
		bool IsTotalCapacityEvaluation();

		/// <summary>
		/// Checked first by PlasticFEAnalysis, so it takes priority over every other mode.
		/// </summary>
		bool IsMaxCapacityEvaluation();

		/// <summary>
		/// Checked by PlasticFEAnalysis only when neither capacity mode applies.
		/// </summary>
		bool IsMachineLearningEvaluation();

		/// <summary>
		/// Return true if analysis ready
		/// </summary>
		/// <returns></returns>
		bool AnalysisResultsReady(int actualIdLoadCase);

		/// <summary>
		/// Check singularity of results (all file are missing)
		/// </summary>
		/// <param name="actualIdLoadCase"></param>
		/// <returns></returns>
		bool AnalysisResultsSingularity(int actualIdLoadCase);

		/// <summary>
		/// Check that results for all LC exists
		/// </summary>
		/// <returns></returns>
		bool AnalysisResultsReadyAll();

		/// <summary>
		/// Check that results for all LC exists
		/// </summary>
		/// <returns></returns>
		bool BucklingAnalysisResultsReadyAll();

		/// <summary>
		/// Return true if analysis ready
		/// </summary>
		/// <returns></returns>
		bool BucklingAnalysisResultsReady(int actualIdLoadCase);

		/// <summary>
		/// set load case data
		/// </summary>
		/// <param name="actualIdLoadCase"></param>
		void SetCalcCaseData(int actualIdLoadCase);

		/// <summary>
		/// Return load cases
		/// </summary>
		/// <param name="setup"></param>
		/// <returns></returns>
		IDictionary<int, SyneLin.Connections.Model.ConnectionCalcCase> GetCalcCases(CheckSetupData setup);

		/// <summary>
		/// Return load case
		/// </summary>
		/// <param name="lcid"></param>
		/// <returns></returns>
		SyneLin.Connections.Model.ConnectionCalcCase GetLoadCase(int lcid);

		/// <summary>
		/// Return load case name - results idetification
		/// </summary>
		/// <param name="lcid"></param>
		/// <returns></returns>
		string GetLcname(int lcid);

		/// <summary>
		///Needed for progress bar iteration for whole leght of process
		/// </summary>
		void FullRegenerateResults();

		/// <summary>
		/// Return all load factors, for any shildren analysis models
		/// </summary>
		/// <param name="analysisModel"></param>
		/// <returns></returns>
		IList<double> GetLoadFactors(AnalysisModel.IAnalysisModel analysisModel);

		/// <summary>
		/// If we have specific case, there could be different load factor in any analysis model
		/// </summary>
		/// <param name="analysisModel"></param>
		/// <returns></returns>
		double GetLoadFactor(AnalysisModel.IAnalysisModel analysisModel);

	}
}
