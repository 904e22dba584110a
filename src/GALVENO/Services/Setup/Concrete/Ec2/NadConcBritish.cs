namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>British national annex to EN 1992-1-1: the general national values.</summary>
	public class NadConcBritish : NadStrategy
	{
		public NadConcBritish()
			: base(ConcSetupEc2.NadValueIds())
		{
		}
	}
}
