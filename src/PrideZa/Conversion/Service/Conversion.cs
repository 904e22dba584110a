namespace PrideZa.Conversion.Service
{
	/// <summary>
	/// One entry of the conversion table: an item of the host model (a material, a cross-section,
	/// ...) and the library item it is converted to, shown in the dialog of the library items.
	/// </summary>
	public class Conversion
	{
	}
}
