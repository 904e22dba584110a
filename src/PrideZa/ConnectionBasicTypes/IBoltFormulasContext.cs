using CI.Connections.Data.Detailing;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// What the report formulas of bolts read besides the bolt result itself: its detailing checks.
	/// </summary>
	public interface IBoltFormulasContext
	{
		IDetailingChecksBolt DetailingChecksBolt { get; }
	}
}
