namespace GALVENO.Services.Concrete.Ec2
{
	public enum SecondOrderEffectMethodEc2
	{
		Nominal,
		Nominalstiffness,

		/// <summary>The nominal curvature method, 5.8.8 (the same as <see cref="Nominal"/>).</summary>
		NominalCurvature = Nominal,

		/// <summary>The nominal stiffness method, 5.8.7 (the same as <see cref="Nominalstiffness"/>).</summary>
		NominalStiffness = Nominalstiffness,
	}
}
