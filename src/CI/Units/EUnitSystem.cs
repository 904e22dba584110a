namespace CI.Units
{
	/// <summary>
	/// The unit systems the user can choose; settings store them by name.
	/// </summary>
	public enum EUnitSystem
	{
		SI,
		US,
		UK,
		SK,
		CzechMetric,
		METRIC_DOCU_PRAGUE,
		SteelEu,
		SteelUs,
		Spec2,
		JmdMm,
		NoUnit,
	}
}
