namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>Austrian national annex to EN 1992-1-1: the general national values and the Austrian ones (ND_NDAT_).</summary>
	public class NadConcAustrian : NadStrategy
	{
		public NadConcAustrian()
			: base(ConcSetupEc2.NadValueIds("ND_NDAT_"))
		{
		}
	}
}
