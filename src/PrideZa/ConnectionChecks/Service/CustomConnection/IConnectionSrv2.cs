using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionService;
using SyneLin.ConnectionService.Model;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.ConnectionResults;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using PrideZa.FemSolverAbstraction.Service;
using System;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service.CustomConnection
{
    /// <summary>
    /// Calculate connection based on its parameters
    /// </summary>
    public interface IConnectionSrv2 : IDisposable
	{
		/// <summary>
		/// Gets access to Custom Connection Checks methods.
		/// </summary>
		IConnectionCheckService ConnectionCheckService { get; }

		/// <summary>
		/// Calculates CBFEM connection 
		/// </summary>
		/// <param name="param">Connection model parameters</param>
		void CreateCustomConnection(CustConnectionInput param);

		/// <summary>
		/// Finds extremes for given connection in project
		/// </summary>
		/// <param name="connectionData">project connection</param>
		/// <param name="param">calculation parameters, which include eForces to be min/max during calculation</param>
		/// <param name="calcCases">Load cases for connection</param>
		List<CalcCaseData> FindExtreme(ConnectionData connectionData, CustConnectionInput param, List<CalcCaseData> calcCases);
		
		/// <summary>
		/// Method which do Connection Calculaction.
		/// </summary>
		/// Result mean Okey/Not Okey. True -> Okey!
		/// <returns></returns>
		ConnectionResultsData Calculate();

		/// <summary>
		/// Run plastic analysis
		/// </summary>
		/// <returns>results</returns>
		ResultsCBFEM RunPlasticAnalysis(Guid connectionId);

		/// <summary>
		/// Get results for connection, performed plastic analysis first
		/// </summary>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		CheckResultsData GetResults(Guid connectionId);

		/// <summary>
		/// Update load cases for connection. In case of run standard connection check 
		/// </summary>
		/// <param name="conId"></param>
		/// <param name="loading"></param>
		/// <param name="equilibrium"></param>
		/// <param name="percentageLoad"></param>
		void UpdateLoadCases(int conId, List<CalcCaseData> loading, bool? equilibrium = null, bool? percentageLoad = null);

		/// <summary>
		/// Get all non conformities for connection
		/// </summary>
		GALVENO.Services.NonConformity.INonConformityIssues GetNonconformities(Guid connectionId);

		/// <summary>
		/// Get uid of weld from Id of weld
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="weldId"></param>
		/// <returns></returns>
		int GetWeldUid(Guid connectionId, int weldId);

		/// <summary>
		/// Gets vonMisses Sigam and Tau for given weld
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="weldId"></param>
		/// <returns></returns>
		List<double[]> GetWeldStress(Guid connectionId, int weldId);
		
		/// <summary>
		/// Gets Results of connection calculation on mesh
		/// </summary>
		/// <param name="connectionId">Connection project id</param>
		/// <param name="resultType">Type of result to be received</param>
		/// <param name="idLoadCase">Load case id to be received</param>
		/// <returns>Results on mesh</returns>
		ResultOnMesh GetResultsOnMesh(Guid connectionId, ResultOnMeshType resultType, int idLoadCase);

        /// <summary>
        /// Save Connection Model as an IDEA Connection file
        /// </summary>
        /// <param name="ideaConFile"></param>
        void SaveProject(string ideaConFile);

		/// <summary>
		/// Get connected beams, columns and plates for given connection
		/// </summary>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		List<Data.ConnectedBeamPlates> GetConnectedBeamPlates(Guid connectionId);

        /// <summary>
		/// Get all usable materials
		/// </summary>
		/// <param name="countryCode"></param>
		/// <returns></returns>
		List<Tuple<string, string, string>> GetMaterials(CountryCode countryCode);

		/// <summary>
		/// Loads a connection file; the results overload below also loads a result file.
		/// </summary>
		void OpenProject(string ideaConFile);
        void OpenProjectWithResults(string ideaConFile, string ideaResultFile);

        void SaveResults(string resultsFileName);

		/// <summary>
		/// Access to the input data for the calculation.
		/// </summary>
		ICalculationInput GetConnectionInput();

		ICalculationOutput GetConnectionOutput();
	}
}
