namespace CI
{
	/// <summary>
	/// Country (design code) of a project, by its country code. The numeric values are kept: callers
	/// cast service and Tekla codes to this enum by value.
	/// </summary>
	public enum CountryCode
	{
		Unknown = 0,
		EUR = 1,
		GBR = 2,
		IND = 5,
		USA = 8,
		CAN = 9,
		AUS = 10,
		RUS = 11,
		CHN = 12,
		HKG = 13,
	}
}
