namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>Dutch national annex to EN 1992-1-1: the general national values.</summary>
	public class NadConcDutch : NadStrategy
	{
		public NadConcDutch()
			: base(ConcSetupEc2.NadValueIds())
		{
		}
	}
}
