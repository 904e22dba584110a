namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The detail (DRD) editor, holding the item currently open.
	/// </summary>
	public interface IDRDEditor
	{
		IDRDEditorItem ActualItem { get; }
	}
}
