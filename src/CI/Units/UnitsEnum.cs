namespace CI.Units
{
	/// <summary>
	/// Physical quantities whose display unit the user can choose (see UnitDataControler).
	/// Values are kept in SI units (m, N, Pa, rad, kg); temperatures in °C.
	/// </summary>
	public enum UnitsEnum
	{
		Dimensionless,
		Length,
		LengthSectionMm,
		Millimeter,
		Force,
		ForcePerLength,
		Moment,
		Stress,
		Angle,
		Temperature,
		CheckValue,
		MomentMass,
		Density,
		HeatTransferCoefficient,
		SpecificHeat,
		ThermalConductivity,
		GeometryLength,
		AxialStiffness,
		RotationalStiffness,
		Rotation,
		SectionModulus,
		SecondMomentOfArea,
		ShortTime,
		UnitWeight,
		Area,
	}
}
