namespace PrideZa.BimApiLink.Results
{
	/// <summary>Axes the internal forces of a member are given in.</summary>
	public enum ResultLocalSystemType
	{
		Principle,
	}
}
