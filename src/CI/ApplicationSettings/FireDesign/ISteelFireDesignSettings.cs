namespace CI.ApplicationSettings.FireDesign
{
	/// <summary>
	/// The steel fire design section of the application settings (SettingsType.SteelFireDesign):
	/// the reduction of steel properties at elevated temperature chosen for each part and property.
	/// </summary>
	public interface ISteelFireDesignSettings
	{
		/// <summary>Reduction of the plate steel (k_y,theta or the degraded curve).</summary>
		SteelMaterialDegradationType SteelMaterialDegradation { get; set; }

		/// <summary>Reduction of the bolt strength (k_b,theta).</summary>
		SteelMaterialDegradationType SteelBoltsMaterialDegradation { get; set; }

		/// <summary>Reduction of the weld strength (k_w,theta).</summary>
		SteelMaterialDegradationType SteelWeldsMaterialDegradation { get; set; }

		/// <summary>Reduction of the yield strength of members.</summary>
		SteelMaterialDegradationType YieldStrengthDegradation { get; set; }

		/// <summary>Reduction of the elastic modulus of members.</summary>
		SteelMaterialDegradationType ElasticModulusDegradation { get; set; }

		/// <summary>Reduction of the proportional limit of members.</summary>
		SteelMaterialDegradationType ProportionalLimitDegradation { get; set; }
	}
}
