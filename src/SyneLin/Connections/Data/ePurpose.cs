namespace SyneLin.Connections.Data
{
	/// <summary>
	/// What a load case of the connection is for: an ordinary load, the capacity design or the
	/// horizontal tying check.
	/// </summary>
	public enum ePurpose
	{
		STANDARD,
		DESIGN,
		HORZ,
	}
}
