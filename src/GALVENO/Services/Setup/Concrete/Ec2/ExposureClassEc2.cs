namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>Exposure classes of EN 1992-1-1, table 4.1.</summary>
	public enum ExposureClassEc2
	{
		X0,
		XC1,
		XC2,
		XC3,
		XC4,
		XD1,
		XD2,
		XD3,
		XS1,
		XS2,
		XS3,
		XF1,
		XF2,
		XF3,
		XF4,
		XA1,
		XA2,
		XA3,

		/// <summary>No class: the attack does not apply.</summary>
		None,
	}
}
