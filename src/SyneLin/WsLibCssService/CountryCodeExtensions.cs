namespace SyneLin.WsLibCssService
{
	/// <summary>The design code of a project's country.</summary>
	public static class CountryCodeExtensions
	{
		/// <summary>The design code of the country, the inverse of <see cref="CodeTypeExtensions.ToCountryCode"/> (GBR goes with SIA, as there).</summary>
		public static CodeType ToCodeType(this global::CI.CountryCode countryCode)
		{
			switch (countryCode)
			{
				case global::CI.CountryCode.USA:
					return CodeType.AISC;
				case global::CI.CountryCode.CAN:
					return CodeType.CAN;
				case global::CI.CountryCode.AUS:
					return CodeType.AUS;
				case global::CI.CountryCode.RUS:
					return CodeType.RUS;
				case global::CI.CountryCode.CHN:
					return CodeType.CHN;
				case global::CI.CountryCode.IND:
					return CodeType.IND;
				case global::CI.CountryCode.HKG:
					return CodeType.HKG;
				case global::CI.CountryCode.GBR:
					return CodeType.SIA;
				case global::CI.CountryCode.Unknown:
					return CodeType.UNKNOWN;
				default:
					return CodeType.ECEN;
			}
		}
	}
}
