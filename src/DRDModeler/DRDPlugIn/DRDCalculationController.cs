namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Runs the calculations of a detail design item, handed from the item owner to its editors.
	/// </summary>
	public class DRDCalculationController
	{
	}
}
