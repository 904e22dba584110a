/*
 * Pre-designs one operation of a connection model for a given category and pre-design type, using
 * the code bridge and existing check results. PreDesignSettings exposes its settings, and Reset
 * reloads them from the application settings.
 */
using CI.ProjectData;
using CI.ApplicationSettings;
using SyneLin.Connections.Model;
using ConModeler.ConnectionPlugIn;
using CI.ApplicationSettings.PreDesign;
using AnalysisModelCreatorConnection;


namespace ConModeler.ConnectionPlugIn.Service.PDesign
{
	/// <summary>
	/// Pre-Design interface
	/// </summary>
	public interface IPreDesignService
	{
		IPDSettings PreDesignSettings { get; }

		PrideZa.ConnectionChecks.Service.PDesign.IPDDesignData DoPreDesign(
			int operationId,
			IConnectionModel connectionModel,
			ConnectionPlugIn.IConnectionSetup connectionSetup,
			IConnectionEditorContext connectionEditorContext,
			ICodeBridge codeBridge,
			PrideZa.ConnectionChecks.Service.PDesign.Category category,
			PrideZa.ConnectionChecks.Service.PDesign.PreDesignType preDesignType,
			CheckResultsData checkResultsData
			);

		void Reset(IAppSettings appSettings);
	}
}
