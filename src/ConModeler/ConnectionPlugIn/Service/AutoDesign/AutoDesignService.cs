using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;
using CI.ProjectData;
using PrideZa.ConnectionChecks.Service.AutoDesign;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn.Service.AutoDesign
{
	/// <summary>
	/// Runs automatic design through a strategy picked from the auto-design settings, the inputs
	/// and the design parameter.
	/// </summary>
	public class AutoDesignService : IAutoDesignService
	{
		IAutoDesignSettings AutoDesignSettings { get; set; }

		IAutoDesignSelection StrategySelector { get; }

		public AutoDesignService(CI.ProjectData.IAppSettings appSettings, IAutoDesignSelection strategySelector)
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
			// Null when the settings object is not an IAutoDesignSettings; the selector receives
			// it unchanged.
			AutoDesignSettings = appSettings.GetSettings(SettingsType.CBDialogParmsOpen) as IAutoDesignSettings;
		}

		/// <summary>
		/// Get design data for auto-design
		/// </summary>
		/// <param name="operationId">Identifies instance of data necessary for design.</param>
		/// <param name="connectionModel">Actual connection model</param>
		/// <param name="connectionSetup">Connection setup.</param>
		/// <param name="connectionEditorContext">Code settings and other.</param>
		/// <param name="conItemChecks">Code bridge</param>
		/// <param name="checkResultsDataByLoadCase">Available check results (can be null)</param>
		public IAutoDesignData DoAutoDesign(int operationId, SyneLin.Connections.Model.IConnectionModel connectionModel, IConnectionSetup connectionSetup, IConnectionEditorContext connectionEditorContext, IConItemChecks conItemChecks,
			Dictionary<int, CheckResultsData> checkResultsDataByLoadCase)
		{
			
			var parameter = StrategySelector.GetInstanceForAutoDesign(connectionModel, operationId);
		

			// conItemChecks and the editor context's header data are dereferenced here, so both
			// must be non-null; the per-load-case results may be null.
			var inputs = new AutoDesignInput(
				connectionModel,
				connectionSetup,
				conItemChecks.CodeBridge,
				connectionEditorContext.DataWs.HeaderData,
				checkResultsDataByLoadCase,
				parameter
			);

			IAutoDesignStrategy strategy = StrategySelector.GetStrategy(AutoDesignSettings, inputs, parameter);
			// Returns null when the selector finds no strategy instead of throwing.
			var design = strategy?.GetAutoDesignData(inputs);
			return design;
		}
	}
}
