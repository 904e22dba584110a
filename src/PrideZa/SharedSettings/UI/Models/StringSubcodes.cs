namespace PrideZa.SharedSettings.UI.Models
{
	/// <summary>
	/// Captions of the Subcodes members; ToStringValue gives the caption of a member.
	/// </summary>
	public static class StringSubcodes
	{
		public const string AISC_360_22_LRFD = "AISC 360-22 LRFD";
		public const string AISC_360_16_LRFD = "AISC 360-16 LRFD";
		public const string AISC_360_10_LRFD = "AISC 360-10 LRFD";
		public const string AISC_360_22_ASD = "AISC 360-22 ASD";
		public const string AISC_360_16_ASD = "AISC 360-16 ASD";
		public const string AISC_360_10_ASD = "AISC 360-10 ASD";
		public const string CSA_S16_19 = "CSA S16-19";
		public const string CSA_S16_14 = "CSA S16-14";
		public const string EU = "EU";
		public const string Czechia = "Czechia";
		public const string Slovak = "Slovakia";
		public const string Austria = "Austria";
		public const string German = "Germany";
		public const string Dutch = "Netherlands";
		public const string Belgium = "Belgium";
		public const string UnitedKingdom = "United Kingdom";
		public const string Singapore = "Singapore";
		public const string Poland = "Poland";
	}
}
