namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// Per country settings which implements the <see cref="ICodeSettingsHKG" />
	/// </summary>
	public sealed class CodeSettingsHKG : CodeSettingsBase, ICodeSettingsHKG
	{
		internal static CodeSettingsHKG Default
		{
			get
			{
				// Only the bolt friction coefficient differs from the base defaults.
				CodeSettingsHKG codeSettings = new CodeSettingsHKG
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
