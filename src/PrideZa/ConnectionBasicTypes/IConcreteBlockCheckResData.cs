namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// What the checks shared by every code read of a concrete block result: its effective bearing area.
	/// </summary>
	public interface IConcreteBlockCheckResData
	{
		double Aeff { get; }
	}
}
