namespace PrideZa.SteelCommon.Translations
{
	/// <summary>
	/// Keys of the explanation strings the report looks up by name (nameof), one constant a key.
	/// </summary>
	public static class Keys
	{
		public const string Where = nameof(Where);

		public const string weldLegSize = nameof(weldLegSize);
	}
}
