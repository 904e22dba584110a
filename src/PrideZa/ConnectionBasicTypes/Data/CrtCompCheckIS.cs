namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Method of the concrete-in-compression check under the Indian code: by IS800 (Cl 7.4), by
	/// IS456 (Cl 34.4), or by the European method.
	/// </summary>
	public enum CrtCompCheckIS
	{
		IS800,
		IS456,
		Eurocode,
	}
}
