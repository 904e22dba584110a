namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Position of a weld under the Russian code, shown in the report through an enum converter; no
	/// code here names a particular value.
	/// </summary>
	public enum WeldPositionSNIP
	{
	}
}
