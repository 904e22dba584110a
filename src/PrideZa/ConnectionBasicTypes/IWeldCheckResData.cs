namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// The check result of a weld, as the result lists and views take it.
	/// </summary>
	public interface IWeldCheckResData : IBaseCheckResData
	{
	}
}
