namespace PrideZa.BimApi
{
	// Role of a connected member in a connection.
	public enum IdeaConnectedMemberType
	{
		Ended,
		Beam,
	}
}
