/*
 * Runs pre-design over every operation of one connection and writes the results back into the
 * connection's stored command data. The public entry fixes the pre-design type and category.
 * PreDesignAllOperations then loads the persisted contract and model, builds one pre-design
 * service and one code bridge for the design code, and converts each operation's first result into
 * library data. Application settings come from the injected factory when one is given, otherwise
 * from a new project factory.
 */
using System.Linq;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck;

namespace PrideZa.ConnectionChecks.Service.PDesign;

/// <summary>
/// Pre-design service (Included auto-compensation)
/// </summary>
/// <remarks>
/// Instance of this class is created via Unity container registration.
/// 'blobStorage' is project instance of IBlobStorage.
/// 'sharedSettingsFactory' is optional. The factory is for unit tests only.
/// </remarks>
public class PreDesignProvider : IPreDesignProvider
{
	/// <summary>
	/// Passed to the settings factory when application settings are created.
	/// </summary>
	private readonly Public.IBlobStorage blobStorage;
	private readonly SettingsStore.SharedSettingsFactory.ISharedSettingsFactory sharedSettingsFactory;

	public PreDesignProvider(Public.IBlobStorage blobStorage, SettingsStore.SharedSettingsFactory.ISharedSettingsFactory sharedSettingsFactory = null)
    {
		this.blobStorage = blobStorage;
		this.sharedSettingsFactory = sharedSettingsFactory;
	}

	public ConModeler.Data.ConDataContract PreDesignWeldsToFullStrength(ConnectionPlugIn.Service.IConnectionProject connectionProject, int connnectionId)
	{
		// Welds-to-full-strength pre-design with the MockUp category; both are handed unchanged to
		// every operation.
		PreDesignType preDesignType = PreDesignType.PredesignWeldsToFullStrength;
		Category category = Category.MockUp;

		return PreDesignAllOperations(connectionProject, connnectionId, preDesignType, category);
	}

	private ConModeler.Data.ConDataContract PreDesignAllOperations(
		ConnectionPlugIn.Service.IConnectionProject connectionProject,
		int connnectionId,
		PreDesignType preDesignType, 
		Category category)
    {
		ConnectionPlugIn.Service.IConnectionInProject connection = connectionProject.GetConnection(connnectionId);
		ConModeler.ConnectionPlugIn.IConnItemPersitence persistentData = connection.GetPersitentData();
		ConModeler.ConnectionPlugIn.ConnectionDataContract connectionDataContractOriginal = persistentData.DataWs;
		SyneLin.Connections.Model.IConnectionModel connectionModel = connection.GetModel().ConnectionModel;
		SyneLin.WsLibCssService.CodeType designCode = connectionDataContractOriginal.HeaderData.DesignCode;

		// The service and code bridge are created once per call and reused for all operations of
		// the connection.
		var commandDataProvider = CreatePreDesignService(designCode);
		ConModeler.ConnectionPlugIn.IConnectionSetup connectionSetup = persistentData.ConnectionAnalysisSetup;
		AnalysisModelCreatorConnection.ICodeBridge codeBridge = AnalysisModelCreatorConnection.CodeBridgeFactory.CreateCodeBridge(designCode, 
			connectionSetup, 
			(IConnectionHeaderDataCodeBase)connectionDataContractOriginal.HeaderData.CodeDependentData, 
			(int)connectionDataContractOriginal.HeaderData.AnalysisCheck);

		ConModeler.ConnectionPlugIn.LibCommandFactory libCommandFactory = GetLibCommandFactory(persistentData);
		foreach (ConModeler.ConnectionPlugIn.OpCommandData operation in connectionDataContractOriginal.OpCommands.Values)
		{
			IPDDesignData commandData = commandDataProvider.DoPreDesign(operation.Id, connectionModel, connectionSetup, connection.EditorContext, 
				codeBridge, category, preDesignType, null);

			// Only the first command data of a result is used; with no result the operation keeps
			// its previous Data.
			SyneLin.Connections.Data.IConnectionCmdData commandDataIface = commandData?.ConnectionCmdDatas?.FirstOrDefault();
			if (commandDataIface != null)
			{
				// The library item for the operation's command id converts the model data.
				// SetOperationID stamps the operation id on it before it replaces the operation's
				// Data in the stored contract.
				ConModeler.ConnectionPlugIn.ILibCmdItem commandLibItem = libCommandFactory.CreateType(operation.CommandId);
				SyneLin.WsLib.LibItemData commandDataWs = commandLibItem.FromCM(commandDataIface, null);
				commandLibItem.SetOperationID(operation.Id, commandDataWs);

				operation.Data = commandDataWs;
			}
		}

		// The result is whatever the project returns after being updated with the changed
		// connection.
		return connectionProject.UpdateProjectData(connection); 
	}

	private ConModeler.ConnectionPlugIn.Service.PDesign.IPreDesignService CreatePreDesignService(SyneLin.WsLibCssService.CodeType designCode)
	{
		ConModeler.ConnectionPlugIn.IPDSelection pdSelection = new ConModeler.ConnectionPlugIn.PDSelection();
		return new ConModeler.ConnectionPlugIn.Service.PDesign.PreDesignService(GetApplicationSettings(designCode), pdSelection);
	}

	private CI.ProjectData.IAppSettings GetApplicationSettings(SyneLin.WsLibCssService.CodeType designCode)
    {
		// Both branches pass the same arguments: unit system JmdMm, two false flags, the blob
		// storage and fire class R60.
		if (sharedSettingsFactory != null)
		{
			return sharedSettingsFactory.CreateApplicationSettings(designCode, CI.Units.EUnitSystem.JmdMm, false, false, blobStorage, GALVENO.StructModel.Structure.FireExposure.FireResistanceClassType.R60);

		}
		else
		{
			SettingsStore.SharedSettingsFactory.ISharedSettingsFactory settingsFactory = new SettingsStore.Services.ProjectSharedSettingsFactory();
			return settingsFactory.CreateApplicationSettings(designCode, CI.Units.EUnitSystem.JmdMm, false, false, blobStorage, GALVENO.StructModel.Structure.FireExposure.FireResistanceClassType.R60);
		}
	}

	private static ConModeler.ConnectionPlugIn.LibCommandFactory GetLibCommandFactory(ConModeler.ConnectionPlugIn.IConnItemPersitence persistentData)
    {
		// The command factory is taken from the owner of the persisted item.
		return persistentData.Owner.LibCmdFactory;
	}
}
