namespace GALVENO.Results
{
	/// <summary>
	/// The kind of result value a check draws or reports. Presentation value types are matched to
	/// it by name.
	/// </summary>
	public enum CheckValueType
	{
		/// <summary>No checked value.</summary>
		NoCheck,

		/// <summary>Utilization of the checked item.</summary>
		Utilization,

		/// <summary>Ratio of the capacity to the load.</summary>
		CapacityRatio,

		/// <summary>Ratio of the load to the capacity.</summary>
		LoadRatio,

		Stress,

		Strain,

		/// <summary>Strain related to the yield strain.</summary>
		YieldStrain,

		/// <summary>Triaxiality ratio of the stress in a plate.</summary>
		PlateTriaxialityRatio,

		/// <summary>Elongation of the reinforcing bars.</summary>
		CF_RBElong,
	}
}
