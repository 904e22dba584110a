namespace SyneLin.GcssModeler.VM
{
	/// <summary>
	/// A row of the stress points table of the general cross-section editor.
	/// </summary>
	public class StressPointDataItemVM
	{
	}
}
