namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>German national annex to EN 1992-1-1: the general national values and the German ones (ND_NDDE_).</summary>
	public class NadConcGerman : NadStrategy
	{
		public NadConcGerman()
			: base(ConcSetupEc2.NadValueIds("ND_NDDE_"))
		{
		}
	}
}
