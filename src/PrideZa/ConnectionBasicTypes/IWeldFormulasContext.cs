using CI.Connections.Data.Detailing;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// What the report formulas and the weld detailing rules read besides the weld result itself:
	/// its detailing checks.
	/// </summary>
	public interface IWeldFormulasContext
	{
		DetailingChecksWeld DetailingChecksWeld { get; }
	}
}
