namespace PrideZa.CssShapes.Models
{
	/// <summary>A cross-section composed from a stored component section (a cut or pair of a rolled section).</summary>
	public interface ICssModelComposed : ICssModel
	{
		CssRefNamed Component { get; }
	}
}
