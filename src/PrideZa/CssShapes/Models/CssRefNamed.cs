using PrideZa.CssData.Data;

namespace PrideZa.CssShapes.Models
{
	/// <summary>A reference to a stored cross-section together with its shown name.</summary>
	public sealed record CssRefNamed(CssRef Ref, string Name);
}
