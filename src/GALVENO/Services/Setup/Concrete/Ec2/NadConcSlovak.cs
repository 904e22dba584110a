namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>Slovak national annex to EN 1992-1-1: the general national values and the Slovak ones (ND_SL_, ND_NOSK_).</summary>
	public class NadConcSlovak : NadStrategy
	{
		public NadConcSlovak()
			: base(ConcSetupEc2.NadValueIds("ND_SL_", "ND_NOSK_"))
		{
		}
	}
}
