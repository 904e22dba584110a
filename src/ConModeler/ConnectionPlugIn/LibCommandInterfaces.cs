/*
 * Describes library command items, which move operation data between the library form
 * (LibItemData) and the connection command model (ConnectionCmdData). It also describes their
 * typed sub-items, which do the same for one part of a command. An item converts whole objects and
 * returns them. A sub-item fills its arguments in place and also supplies definitions, validation,
 * visibility and external references.
 */
using System;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Library command item
	/// </summary>
	public interface ILibCmdItem : SyneLin.WsLib.PlugIn.IWsLibItem, IDisposable
	{
		void InitializeOperation(SyneLin.WsLib.LibItemData libData, SyneLin.Connections.Data.ConnectionCmdData cmdData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings);

		void CleanUpDefaultValues(SyneLin.WsLib.LibItemData libData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings, bool cleanup = true);

		void Initialize(LibCommandFactory factory);

		/// <summary>
		/// context defaults to null, so FromCM and ToCM can be called without an editor context,
		/// and an implementation has to handle that case.
		/// </summary>
		SyneLin.WsLib.LibItemData FromCM(SyneLin.Connections.Data.IConnectionCmdData commandData, IConnectionEditorContext context = null);

		SyneLin.Connections.Data.ConnectionCmdData ToCM(SyneLin.WsLib.LibItemData libData, IConnectionEditorContext context = null);

		SyneLin.WsLib.LibItemData GetDefaultLibData();

		SyneLin.Connections.Data.ConnectionCmdData GetDefaultCommandData();

		int GetOperationID(SyneLin.WsLib.LibItemData libData);

		void SetOperationID(int id, SyneLin.WsLib.LibItemData libData);

		void VersionUpdate(SyneLin.WsLib.LibItemData libData, int globalVersion);

		List<LibCommand.PropertyMapItem> GetPropertyMap();

		List<SyneLin.WsLib.DataRec> AnchoringEditorData(SyneLin.WsLib.LibItemData libData);
	}

	/// <summary>
	/// Sub item of the library command
	/// </summary>
	/// <typeparam name="T">Command data type</typeparam>
	public interface ILibCmdSubItem<T>
	{
		void AddMyDefine(SyneLin.WsLib.LibItemDefine def, IConnectionEditorContext context, SyneLin.Common.IUnitsProvider unitsProvider);

		/// <summary>
		/// bChangeData is passed by ref so the validator can tell the caller it changed the data,
		/// in addition to ret and the returned string.
		/// </summary>
		string MyValidate(bool initialize, SyneLin.WsLib.LibItemData data, IConnectionEditorContext context, SyneLin.WsLib.ValidateResult ret, ref bool bChangeData);

		/// <summary>
		/// The nullable bool and the dictionary of nullable bools allow null as a third state
		/// besides true and false.
		/// </summary>
		void SetVisibility(bool? unvisibility, SyneLin.WsLib.LibItemData data, Dictionary<int, bool?> unVisibility);

		void FromCM(SyneLin.WsLib.LibItemData libData, T cmdData, IConnectionEditorContext context);

		void ToCM(T cmdData, SyneLin.WsLib.LibItemData libData, IConnectionEditorContext context);

		bool AddExternalRefs(SyneLin.WsLib.LibItemData libData, IConnectionEditorContext context, IList<ExternalRefData> result);
	}
}
