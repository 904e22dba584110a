using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The SLS stress limitation to EN 1992-1-1, 7.2, over the combinations.</summary>
	public class ResSLSStressLimitationEC2 : ResListChecks
	{
	}
}
