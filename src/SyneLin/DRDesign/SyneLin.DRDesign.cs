/*
 * Declares a two-member enum; Current is zero, so default(NonconformityVersion) yields Current
 * rather than First.
 */
namespace SyneLin.DRDesign
{
	public enum NonconformityVersion
	{
		First = -1,
		Current = 0
	}
}
