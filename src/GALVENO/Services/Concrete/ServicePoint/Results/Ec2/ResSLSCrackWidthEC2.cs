using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The SLS crack width to EN 1992-1-1, 7.3, over the combinations.</summary>
	public class ResSLSCrackWidthEC2 : ResListChecks
	{
	}
}
