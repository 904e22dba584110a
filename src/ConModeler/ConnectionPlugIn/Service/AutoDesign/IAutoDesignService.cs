/*
 * Runs auto-design for one operation of a connection model using check results keyed by load case,
 * and Reset reloads its state from the application settings.
 */
using System.Collections.Generic;
using CI.ProjectData;
using CI.ApplicationSettings;
using ConModeler.ConnectionPlugIn;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Model;
using PrideZa.ConnectionChecks.Service.AutoDesign;


namespace ConModeler.ConnectionPlugIn.Service.AutoDesign
{
	/// <summary>
	/// Auto-Design interface
	/// </summary>
	public interface IAutoDesignService
    {
        IAutoDesignData DoAutoDesign(int operationId, IConnectionModel connectionModel, IConnectionSetup connectionSetup,
            IConnectionEditorContext connectionEditorContext, IConItemChecks conItemChecks, Dictionary<int, CheckResultsData> checkResultsDataByLoadCase);

        void Reset(IAppSettings appSettings);
    }
}
