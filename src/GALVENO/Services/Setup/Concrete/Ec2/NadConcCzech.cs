namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>Czech national annex to EN 1992-1-1: the general national values and the Czech ones (ND_NDCZ_).</summary>
	public class NadConcCzech : NadStrategy
	{
		public NadConcCzech()
			: base(ConcSetupEc2.NadValueIds("ND_NDCZ_"))
		{
		}
	}
}
