namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The model of a connection item: the connection model its operations build and the script
	/// context they run in.
	/// </summary>
	public interface IConItemModel
	{
		SyneLin.Connections.Model.IConnectionModel ConnectionModel { get; }

		ConnEditorScriptContext ScriptContext { get; }

		/// <summary>
		/// The connection data being edited and the operations on it.
		/// </summary>
		SyneLin.ConnectionService.IConnectionOperations ConnectionOperations { get; }

		/// <summary>
		/// Rebuilds the connection model from all its operations.
		/// </summary>
		void FullRegenerateConnection();
	}
}
