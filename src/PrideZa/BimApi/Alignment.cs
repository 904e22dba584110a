namespace PrideZa.BimApi
{
	// Placement of a member's cross-section relative to its axis.
	public class Alignment
	{
	}
}
