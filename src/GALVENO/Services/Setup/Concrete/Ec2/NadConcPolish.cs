namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>Polish national annex to EN 1992-1-1: the general national values.</summary>
	public class NadConcPolish : NadStrategy
	{
		public NadConcPolish()
			: base(ConcSetupEc2.NadValueIds())
		{
		}
	}
}
