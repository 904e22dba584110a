namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// Per country settings which implements the <see cref="ICodeSettingsAISC" />
	/// </summary>
	public sealed class CodeSettingsAISC : CodeSettingsBase, ICodeSettingsAISC
	{
		/// <summary>
		/// Builds a new instance on every read, so callers can change the returned settings without
		/// affecting later defaults.
		/// </summary>
		internal static CodeSettingsAISC Default
		{
			get
			{
				// An ASD safety factor divides a resistance, while an LRFD resistance factor
				// multiplies it. For example, 2.0 and 0.75 are not interchangeable.
				CodeSettingsAISC codeSettings = new CodeSettingsAISC
				{
					FrictionCoefficientPbolt = 0.3,

					FilletWelds_ASD = 2.0,
					FilletWelds_LRFD = 0.75,

					MaterialFy_Fi_LRFD = 0.9,
					MaterialFy_Omega_ASD = 1.67,
				};

				return codeSettings;
			}
		}

        /// <summary>
        /// A shallow copy is enough because every property shown is a double.
        /// </summary>
        protected override object CloneInternal() => this.MemberwiseClone();

        #region Properties

        /// <summary>
        /// Gets or sets the safety factor for fillet welds in case of ASD
        /// </summary>
        public double FilletWelds_ASD
		{
			get; set;
        }

        /// <summary>
        /// Gets or sets the resistance factor for fillet welds in case of LRFD
        /// </summary>
        public double FilletWelds_LRFD
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the factor for decreasing the material Fy value in case of an LRFD approach
        /// </summary>
        public double MaterialFy_Fi_LRFD
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the factor for decreasing the material Fy value in case of an ASD approach
        /// </summary>
        public double MaterialFy_Omega_ASD
        {
            get; set;
        }

        #endregion Properties
    }
}
