namespace PrideZa.BimApi
{
	// Where the internal forces of a connected member are taken.
	public enum IdeaForcesIn
	{
		Node,
		Bolts,
		Position,
		Center,
	}
}
