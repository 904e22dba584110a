namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>Singapore national annex to EN 1992-1-1: the general national values.</summary>
	public class NadConcSingapore : NadStrategy
	{
		public NadConcSingapore()
			: base(ConcSetupEc2.NadValueIds())
		{
		}
	}
}
