using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The SLS stiffnesses of the section to EN 1992-1-1, over the combinations.</summary>
	public class ResSLSStiffnessEC2 : ResListChecks
	{
	}
}
