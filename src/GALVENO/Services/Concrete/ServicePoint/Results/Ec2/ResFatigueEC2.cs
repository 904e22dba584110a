using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The fatigue check to EN 1992-1-1, 6.8, over the combinations.</summary>
	public class ResFatigueEC2 : ResListChecks
	{
	}
}
