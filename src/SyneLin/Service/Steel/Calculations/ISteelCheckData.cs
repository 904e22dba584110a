namespace SyneLin.Service.Steel.Calculations
{
	/// <summary>
	/// Inputs handed to a steel check before it checks a section (ISteelCheck.PutCheckData).
	/// </summary>
	public interface ISteelCheckData
	{
	}
}
