using AnalysisModelCreatorConnection;
using ConModeler.ConnectionPlugIn;
using PrideZa.Diagnostics;
using PrideZa.FemSolverAbstraction.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
	public interface IConnectionInProject : IDisposable
	{
		/// <summary>
		/// This id is to identify the connection in the calling code, it is not the id of the connection (in ConnectionDataConntract)
		/// </summary>
		int Id { get; }

		IConnectionEditorContext EditorContext { get; }

		ICodeBridge CodeBridge { get; }

		/// <summary>
		/// item which CheckConnection class
		/// </summary>
		IConnItemPersitence GetPersitentData();

		/// <summary>
		/// Returns the model of the connection item.
		/// </summary>
		IConItemModel GetModel();

		/// <summary>
		/// Get plastic analysis results
		/// </summary>
		/// <param name="runAnalysis">If the NAS did not exists, calculate it, runs FE analysis</param>
		/// <returns></returns>
		IConItemFEM GetPlasticAnalysisResults(bool runAnalysis, CancellationToken cancellationToken);


		/// <summary>
		/// Runs first part of plastic analysis created NAS files
		/// </summary>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		List<CI.K2Solver.FemSolverServiceTask> CreatePlasticAnalysisNasFiles(CancellationToken cancellationToken);

		/// <summary>
		/// Evaluate results of calculation
		/// </summary>
		/// <param name="outputFiles"></param>
		void EvaluateResults(IEnumerable<CalculationOutput> outputFiles);

		/// <summary>
		/// silent suppresses interactive output while the buckling analysis runs.
		/// </summary>
		IConItemFEM RunBucklingAnalysis(CancellationToken cancellationToken, bool silent);

		/// <summary>
		/// item which CheckConnection class
		/// </summary>
		IConItemChecks DoConnectionCheck(CancellationToken cancellationToken);

		/// <summary>
		/// Returns the checks object without running a new check, unlike DoConnectionCheck.
		/// </summary>
		IConItemChecks GetConnectionChecks();
	}
}
