namespace GALVENO.Services.Concrete.Ec2
{
	public enum ValueTypec
	{
		Automatic,
		Manual,
		MinValue,

		/// <summary>The value calculated by the code (the same as <see cref="Automatic"/>).</summary>
		Calculated = Automatic,
	}
}
