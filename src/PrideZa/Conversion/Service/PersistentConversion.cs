namespace PrideZa.Conversion.Service
{
	/// <summary>
	/// A stored conversion of the conversion table (a regular-expression rule).
	/// </summary>
	public class PersistentConversion
	{
	}
}
