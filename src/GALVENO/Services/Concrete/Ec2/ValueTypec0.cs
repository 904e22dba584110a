namespace GALVENO.Services.Concrete.Ec2
{
	public enum ValueTypec0
	{
		Automatic,
		Manual,
		MinValue1,
		MinValue2,

		/// <summary>The value calculated by the code (the same as <see cref="Automatic"/>).</summary>
		Calculated = Automatic,
	}
}
