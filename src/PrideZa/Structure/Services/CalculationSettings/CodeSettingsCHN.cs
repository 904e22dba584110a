namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// Per country settings which implements the <see cref="ICodeSettingsCHN" />
	/// </summary>
	public sealed class CodeSettingsCHN : CodeSettingsBase, ICodeSettingsCHN
	{
		internal static CodeSettingsCHN Default
		{
			get
			{
				// Only the bolt friction coefficient differs from the base defaults.
				CodeSettingsCHN codeSettings = new CodeSettingsCHN
				{
                    FrictionCoefficientPbolt = 0.3,
				};
				return codeSettings;
			}
		}

        /// <summary>
        /// A memberwise copy duplicates every field, including inherited ones.
        /// </summary>
        protected override object CloneInternal() => this.MemberwiseClone();
    }
}
