namespace SyneLin.GcssModeler.VM
{
	/// <summary>
	/// A row of the cross-section components table of the general cross-section editor.
	/// </summary>
	public class CSSComponentsTableItemVM
	{
	}
}
