namespace PrideZa.Structure.Services.CalculationSettings
{
    /// <summary>
    /// Per country settings which implements the <see cref="ICodeSettingsCISC" />
    /// </summary>
    public sealed class CodeSettingsCISC : CodeSettingsBase, ICodeSettingsCISC
    {
        internal static CodeSettingsCISC Default
        {
            get
            {
                // FrictionCoefficientPbolt is not set here, so it keeps whatever the base type
                // leaves it at, unlike the other codes.
                CodeSettingsCISC codeSettings = new CodeSettingsCISC
                {
                    Weld_Fiw = 0.67
                };

                return codeSettings;
            }
        }

        /// <summary>
        /// A shallow copy is enough because Weld_Fiw is a value type.
        /// </summary>
        protected override object CloneInternal() => this.MemberwiseClone();

        #region Properties

        /// <summary>
        /// Gets or sets the resistance factor for welds
        /// </summary>
        public double Weld_Fiw
        {
            get; set;
        }

        #endregion Properties
    }
}
