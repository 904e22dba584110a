namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Method of the fillet weld check under the Hong Kong code: the simplified or the directional method.
	/// </summary>
	public enum WeldCheckMethodHK
	{
		Simplified,
		Directional,
	}
}
