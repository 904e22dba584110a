namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// Per country settings which implements the <see cref="ICodeSettingsAS" />
	/// </summary>
	public sealed class CodeSettingsAS : CodeSettingsBase, ICodeSettingsAS
	{
		internal static CodeSettingsAS Default
		{
			get
			{
				// Only these two values are set, and every other inherited setting keeps its type
				// default.
				CodeSettingsAS codeSettings = new CodeSettingsAS
				{
                    FrictionCoefficientPbolt = 0.35,
					Weld_Fiw =  0.8,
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
