/*
 * Declares the contracts the connection editor is built on. An owner hands out the dependency
 * container, units, command factory, input/output manager and palette settings. A persistence view
 * covers one connection's data and looks up materials, cross-sections and connectors by name. A
 * repository covers the analysis model, results and checks. The remaining interfaces are the
 * editor context and the reading and committing of connection data. The persistence, repository
 * and context interfaces all expose a ConnectionDataContract through a DataWs property, and
 * IConnItemPersitence reaches its owner through Owner.
 */
using System;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Owner of the connection editor item
	/// </summary>
	public interface IConnEditorItemOwner
	{
		Unity.IUnityContainer Container { get; }

		SyneLin.Common.IUnitsProvider UnitsProvider { get; }

		LibCommandFactory LibCmdFactory { get; }

		IConnectionIO InputOutputManager { get; }

		PaletteSettingData PaletteSettings { get; }
	}

	/// <summary>
	/// Persistent data of the connection item
	/// </summary>
	public partial interface IConnItemPersitence
	{
		IConnEditorItemOwner Owner { get; }

		SyneLin.Common.IUnitsProvider UnitProvider { get; }

		Unity.IUnityContainer Container { get; }

		string ProjectPathRoot { get; set; }

		ConnectionDataContract DataWs { get; }

		Guid ConnectionID { get; }

		IConnectionSetup ConnectionAnalysisSetup { get; }

		GALVENO.StructModel.Libraries.Material.IMaterialFactory MaterialFactory { get; }

		GALVENO.StructModel.Libraries.CrossSection.ICssFactory CssFactory { get; }

		/// <summary>
		/// Leaving out matType makes this a steel lookup, so pass another MaterialType for any
		/// other kind of material.
		/// </summary>
		GALVENO.StructModel.Libraries.Material.IMaterial GetMaterialByName(string materialName, SyneLin.WsLibCssService.MaterialType matType = SyneLin.WsLibCssService.MaterialType.Steel);

		GALVENO.StructModel.Libraries.CrossSection.ICrossSection GetCrossSectionByName(string cssName, string materialName);

		SyneLin.Connections.Model.IConnectorProperties GetConnectorByName(string connectorName);

		/// <summary>
		/// Because this is a set, each deactivated beam id is held at most once, however often it
		/// is added.
		/// </summary>
		ISet<int> DeactivatedBeams { get; }

		bool Commit();

		void DataRecorderUpdate(List<SyneLin.Common.WsDataRecord> data);

		void SetWsData(ConnectionDataContract data);

		void SetProjectWorkingDir(string dir);

		void ResetCrossSections();

		void ResetConnectors();

		void ResetMaterials();

		void Clear();

		/// <summary>
		/// Looks up by material type alone, whereas GetMaterialByName needs a name and defaults the
		/// type to steel.
		/// </summary>
		GALVENO.StructModel.Libraries.Material.IMaterial GetMaterialByType(SyneLin.WsLibCssService.MaterialType materialType);
	}

	/// <summary>
	/// Repository of the connection data
	/// </summary>
	public interface IConnectionDataRepository
	{
		SyneLin.ConnectionService.IConnectionOperations ConnectionOperations { get; }

		SyneLin.Connections.Model.ConnectionCalcCase GetLoadCase(int lcid);

		ConnectionDataContract DataWs { get; }

		AnalysisModel.IAnalysisModel AnalysisModel { get; }

		GALVENO.Results.Presenter.IResultsData ResultsData { get; }

		GALVENO.Results.ISolverResultManager ResultManagerFEM { get; }

		/// <summary>
		/// Both the operations filter and the drawing setup go into building the model, and the
		/// same drawing setup type also feeds SetCalcCaseData and LoadResults.
		/// </summary>
		SyneLin.Connections.Model.IConnectionModel CreateConnectionModel(List<int> operationsFilter, ConnectionDrawingSetup drawSetup);

		void SetCalcCaseData(ConnectionDrawingSetup drawSetup);

		void LoadResults(ConnectionDrawingSetup drawSetup, CheckSetupData setup);

		CheckResultsData GetCheckResultsData(CheckSetupData setup);

		CheckResultsData GetCheckResultsDataSaved(CheckSetupData setup);

		/// <summary>
		/// Takes the contract id, a write type and a list of WsDataRecord, the same record type
		/// that IConnItemPersitence.DataRecorderUpdate accepts.
		/// </summary>
		void Write(string idContract, SyneLin.Common.WsDataRecorder_WriteType type, List<SyneLin.Common.WsDataRecord> data);
	}

	/// <summary>
	/// Context of the connection editor
	/// </summary>
	public interface IConnectionEditorContext
	{
		ConnectionDataContract DataWs { get; }

		SyneLin.Connections.Model.IConnectionModel ConnectionModel { get; }

		CI.ApplicationSettings.PreDesign.PreferredRounding Rounding { get; }
	}

	/// <summary>
	/// Provider of the actual connection editor context
	/// </summary>
	public interface IConnectionEditorContextProvider
	{
		IConnectionEditorContext ActualContext { get; }
	}

	/// <summary>
	/// Reading and committing of the connection data
	/// </summary>
	public interface IConnectionIO
	{
		Guid ConnectionID { get; }

		bool IsChanged { get; }

		ConnectionDataContract ReadData();

		/// <summary>
		/// The bool result tells the caller whether the new data was committed, and changeInfo
		/// travels with it as a WsDataRecorderInfo.
		/// </summary>
		bool CommitData(ConnectionDataContract newData, SyneLin.Common.WsDataRecorderInfo changeInfo);
	}

	public interface ISelectOpCmdProp
	{
		int ActualId { get; set; }
	}
}
