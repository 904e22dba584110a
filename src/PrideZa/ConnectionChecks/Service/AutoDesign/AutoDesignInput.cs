/*
 * Bundles everything one auto-design run needs into a read-only object. It stores references only,
 * so later changes to the passed model or dictionary remain visible through it.
 */
using AnalysisModelCreatorConnection;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
	internal class AutoDesignInput : IAutoDesignInput
	{
		public AutoDesignInput(IConnectionModel connectionModel, IConnectionSetup connectionSetup, ICodeBridge codeBridge, ConnectionHeaderData connectionHeaderData, Dictionary<int, CheckResultsData> checkResultsDataByLoadCase, object parameter)
		{
			ConnectionModel = connectionModel;
			ConnectionSetup = connectionSetup;
			CodeBridge = codeBridge;
			ConnectionHeaderData = connectionHeaderData;
			CheckResultsDataByLoadCase = checkResultsDataByLoadCase;
			Parameter = parameter;
		}

		public IConnectionModel ConnectionModel { get; }
		public IConnectionSetup ConnectionSetup { get; }
		public ICodeBridge CodeBridge { get; }
		public ConnectionHeaderData ConnectionHeaderData { get; }
		public Dictionary<int, CheckResultsData> CheckResultsDataByLoadCase { get; }
		/// <summary>
		/// Left untyped on purpose of the contract. AutoDesignStrategyBase rejects it unless it is
		/// a TParam, and then reads it as ICommandData.
		/// </summary>
		public object Parameter { get; }
	}
}
