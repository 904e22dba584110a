namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// The check result of the shear transfer of a base plate, as the report formulas take it.
	/// </summary>
	public interface IBasePlateShearFormulasContext
	{
	}
}
