namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// An item of the detail (DRD) editor: the design of one reinforced-concrete detail, its model,
	/// checks and report (implemented by DRDEditorItem).
	/// </summary>
	public interface IDRDEditorItem
	{
	}
}
