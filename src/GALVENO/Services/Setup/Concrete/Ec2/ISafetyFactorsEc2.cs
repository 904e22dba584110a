namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>Partial safety factors of an EN concrete setup.</summary>
	public interface ISafetyFactorsEc2
	{
		/// <summary>Partial factor of reinforcing steel.</summary>
		double GetGammaS();
	}
}
