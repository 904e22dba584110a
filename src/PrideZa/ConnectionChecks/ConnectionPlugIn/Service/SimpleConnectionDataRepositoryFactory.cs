using AnalysisModel;
using ConModeler.ConnectionPlugIn;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
	/// <summary>
	/// Stand-in for the connection engine's factory of data repositories (the repository wraps the
	/// engine's connection operations, and the engine is not part of this code): every call throws
	/// NotSupportedException.
	/// </summary>
	public static class SimpleConnectionDataRepositoryFactory
	{
		private const string NoEngine = "The connection engine is not in the repository.";

		public static IConnectionDataRepository CreateConnectionDataRepository(IConnectionModel connectionModel, ConnectionHeaderData.AnalysisCheckType analysisType)
			=> throw new NotSupportedException(NoEngine);

		public static IConnectionDataRepository CreateConnectionDataRepository(IConnectionModel connectionModel, ConnectionHeaderData.AnalysisCheckType analysisType, ISteelSettingsProvider steelSettingsProvider, ConnectionDataContract dataContract)
			=> throw new NotSupportedException(NoEngine);

		public static IConnectionDataRepository CreateConnectionDataRepository(IConnectionModel connectionModel, ConnectionHeaderData.AnalysisCheckType analysisType, ISteelSettingsProvider steelSettingsProvider, Dictionary<int, ConnectionCalcCase> calcCases, ConnectionDataContract dataContract)
			=> throw new NotSupportedException(NoEngine);

		public static IConnectionDataRepository CreateConnectionDataRepository(IConnectionModel connectionModel, ConnectionHeaderData.AnalysisCheckType analysisType, ISteelSettingsProvider steelSettingsProvider, CheckResultsData checkResultsData, IAnalysisModel analysisModel, IResultsData resultsData, Dictionary<int, ConnectionCalcCase> calcCases, ConnectionDataContract dataContract, ISolverResultManager resultManager)
			=> throw new NotSupportedException(NoEngine);
	}
}
