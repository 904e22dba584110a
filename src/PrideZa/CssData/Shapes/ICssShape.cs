namespace PrideZa.CssData.Shapes
{
	/// <summary>
	/// A cross-section shape given by its parameters; each shape record carries its own static Id.
	/// </summary>
	public interface ICssShape
	{
	}
}
