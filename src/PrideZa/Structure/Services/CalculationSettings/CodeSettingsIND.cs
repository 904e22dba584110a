namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// Per country settings which implements the <see cref="ICodeSettingsIND" />
	/// </summary>
	public sealed class CodeSettingsIND : CodeSettingsBase, ICodeSettingsIND
	{
		internal static CodeSettingsIND Default
		{
			get
			{
				// Only the bolt friction coefficient differs from the base defaults.
				CodeSettingsIND codeSettings = new CodeSettingsIND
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
