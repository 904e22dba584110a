namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Context of the detail (DRD) editor that library items read and write their data in
	/// (implemented by DRDEditorItem, handed out by IDRDEditorContextProvider).
	/// </summary>
	public interface IDRDEditorContext
	{
	}
}
