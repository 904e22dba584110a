namespace CI.Connections.Data.Detailing
{
	/// <summary>
	/// Weight of a detailing check that is not satisfied.
	/// </summary>
	public enum DetailingCheckCategory
	{
		Error,
		Warning,
		Info,
	}
}
