namespace PrideZa.Common
{
	/// <summary>Tells the major version of the running product.</summary>
	public interface IProductVersionGetter
	{
		ProductMajorVersion ProductMajorVersion { get; }
	}
}
