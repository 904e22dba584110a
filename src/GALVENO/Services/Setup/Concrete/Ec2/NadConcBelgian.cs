namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>Belgian national annex to EN 1992-1-1: the general national values.</summary>
	public class NadConcBelgian : NadStrategy
	{
		public NadConcBelgian()
			: base(ConcSetupEc2.NadValueIds())
		{
		}
	}
}
