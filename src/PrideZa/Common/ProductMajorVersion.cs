namespace PrideZa.Common
{
	/// <summary>Major versions of the product.</summary>
	public enum ProductMajorVersion
	{
		V21,
		V22,
		V23,
		V24,
	}
}
