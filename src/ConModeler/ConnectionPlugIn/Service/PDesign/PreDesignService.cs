namespace ConModeler.ConnectionPlugIn.Service.PDesign
{
	using SyneLin.Connections.Model;

	using CI.ApplicationSettings;
	using CI.ApplicationSettings.PreDesign;
	using CI.ProjectData;

	using PrideZa.ConnectionChecks.Service.PDesign;
	using PrideZa.Plugin;

	/// <summary>
	/// Runs pre-design by asking the selector for a strategy that matches the connection and the
	/// current settings.
	/// </summary>
	public class PreDesignService : IPreDesignService
	{
		
		public IPDSelection StrategySelector { get; private set; }

		/// <summary>
		/// General settings
		/// </summary>
		public IPDSettings PreDesignSettings { get; private set; }

		public PreDesignService(IAppSettings appSettings, IPDSelection strategySelector)
		{
			// Get the settings object
			this.StrategySelector = strategySelector;
			Reset(appSettings);
		}

		/// <summary>
		/// Reset the service settings from the latest app settings (needed when some settings change).
		/// </summary>
		public void Reset(IAppSettings appSettings)
		{
			// The cast yields null when the settings object is not an IPDSettings, so
			// PreDesignSettings can be null and is passed as is to the selector.
			PreDesignSettings = appSettings.GetSettings(SettingsType.CBDialogParmsOpen) as IPDSettings;
		}

		/// <summary>
		/// Returns the design data
		/// </summary>
		/// <param name="operationId">Identifies instance of data necessary for design.</param>
		/// <param name="connectionModel">Actual connection model</param>
		/// <param name="connectionSetup">Connection setup.</param>
		/// <param name="connectionEditorContext">Code settings and other.</param>
		/// <param name="codeBridge">Code bridge</param>
		/// <param name="category">Set of results that should be provided</param>
		/// <param name="preDesignType">Preferred strategy/approach to pre-design (all settings are ignored -> just take something reasonably. </param>
		/// <param name="checkResultsData">Available check results (can be null)</param>
		public IPDDesignData DoPreDesign(int operationId, IConnectionModel connectionModel, IConnectionSetup connectionSetup,  IConnectionEditorContext connectionEditorContext,
			AnalysisModelCreatorConnection.ICodeBridge codeBridge, Category category, PreDesignType preDesignType,
			CheckResultsData checkResultsData)
		{
			// The design parameter is resolved before the strategy because the strategy choice
			// depends on it.
			var parameter = StrategySelector.GetInstanceForPreDesign(connectionModel, operationId);

			IPDStrategy strategy = StrategySelector.GetStrategy(this.PreDesignSettings, parameter);
			IPDCustomParams cParams = new PDCustomParams() {
				Category = category
			};

			// Built before the null-strategy check, so connectionEditorContext.DataWs.HeaderData
			// must be non-null even when no strategy is found.
			var inputPd = new PDInput
			{
				PDCustomParams = cParams,
				ConnectionModel = connectionModel,
				CodeType = connectionEditorContext.DataWs.HeaderData.DesignCode,
				Parameter = parameter,
				ConnectionSetup = connectionSetup,
				CodeDependentData = connectionEditorContext.DataWs.HeaderData.CodeDependentData,
				CodeBridge = codeBridge,
				CheckResults = checkResultsData
			};

			// Do the design
			if (strategy == null)
			{
				// No strategy fits this connection and settings; callers must handle a null
				// design.
				return null;
			}

			IPDDesignData design = strategy.Design(inputPd, preDesignType);
			return design;
		}
	}
}
