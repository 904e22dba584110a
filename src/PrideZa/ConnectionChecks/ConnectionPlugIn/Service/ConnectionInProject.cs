using AnalysisModelCreatorConnection;
using CI.K2Solver;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using PrideZa.FemSolverAbstraction.Model;
using PrideZa.Models.Connection;
using PrideZa.Public;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using SyneLin.ConnectionCalculator.FireDesign;
using SyneLin.MPRL;
using System;
using System.Collections.Generic;
using System.Threading;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
	/// <summary>
	/// Stand-in for the connection engine's connection item (the engine that builds the connection
	/// model, runs its analysis and checks is not part of this code). It keeps the caller's id;
	/// every engine operation throws NotSupportedException, and there are no check results.
	/// </summary>
	public class ConnectionInProject : IConnectionInProject
	{
		private const string NoEngine = "The connection engine is not in the repository.";

		public ConnectionInProject(IMprlManager mprlManager, IBlobStorage blobStorage, IConFemSolverService femSolverService, IFireDesignService fireDesignService, ICostEstimationService costEstimationService, ConnectionDataContract dataContract, int id, IConnectionDataModel connectionDataModel, ISharedSettingsProvider sharedSettingsProvider, ISettings<GeneralSettings> generalSettings, ConnectionHeaderData.AnalysisCheckType analysisType)
		{
			Id = id;
		}

		public int Id { get; }

		public IConnectionEditorContext EditorContext => throw new NotSupportedException(NoEngine);

		public ICodeBridge CodeBridge => throw new NotSupportedException(NoEngine);

		public IConnItemPersitence GetPersitentData() => throw new NotSupportedException(NoEngine);

		public IConItemModel GetModel() => throw new NotSupportedException(NoEngine);

		public IConItemFEM GetPlasticAnalysisResults(bool runAnalysis, CancellationToken cancellationToken) => throw new NotSupportedException(NoEngine);

		public List<FemSolverServiceTask> CreatePlasticAnalysisNasFiles(CancellationToken cancellationToken) => throw new NotSupportedException(NoEngine);

		public void EvaluateResults(IEnumerable<CalculationOutput> outputFiles) => throw new NotSupportedException(NoEngine);

		public IConItemFEM RunBucklingAnalysis(CancellationToken cancellationToken, bool silent) => throw new NotSupportedException(NoEngine);

		public IConItemChecks DoConnectionCheck(CancellationToken cancellationToken) => throw new NotSupportedException(NoEngine);

		/// <summary>No check has run, so there is no checks object.</summary>
		public IConItemChecks GetConnectionChecks() => null;

		public void Dispose()
		{
		}
	}
}
