using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// What the report of a concrete block reads besides the result values: the method of the
	/// concrete-in-compression check (Indian code).
	/// </summary>
	public interface IConcreteBlockFormulasContext
	{
		CrtCompCheckIS CrtCompCheckIS { get; }
	}
}
