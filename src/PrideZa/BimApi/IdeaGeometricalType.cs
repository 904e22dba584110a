namespace PrideZa.BimApi
{
	// How a connected member is modelled geometrically in a connection.
	public enum IdeaGeometricalType
	{
		Singular,
		Continuous,
	}
}
