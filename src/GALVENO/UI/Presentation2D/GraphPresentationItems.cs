/*
 * Graph presentation choices; AllItems is zero, so it is the enum's default.
 */
namespace GALVENO.UI.Presentation2D
{
	public enum GraphPresentationItems
	{
		AllItems = 0,
		Grid = 1,
		Graph = 2
	}
}
