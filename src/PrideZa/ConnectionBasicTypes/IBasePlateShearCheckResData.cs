namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// The check result of the shear transfer of a base plate, as the result lists and views take it.
	/// </summary>
	public interface IBasePlateShearCheckResData : IBaseCheckResData
	{
	}
}
