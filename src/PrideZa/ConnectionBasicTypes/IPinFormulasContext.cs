using CI.Connections.Data.Detailing;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// What the report formulas of pins read besides the pin result itself: its detailing checks.
	/// </summary>
	public interface IPinFormulasContext
	{
		IDetailingChecksPin DetailingChecksPin { get; }
	}
}
