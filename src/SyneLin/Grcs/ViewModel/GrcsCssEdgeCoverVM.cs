namespace SyneLin.Grcs.ViewModel
{
	/// <summary>
	/// A row of the edge covers grid of the reinforced cross-section editor.
	/// </summary>
	public class GrcsCssEdgeCoverVM
	{
	}
}
