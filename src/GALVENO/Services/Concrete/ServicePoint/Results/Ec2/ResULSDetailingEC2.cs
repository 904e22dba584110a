using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The detailing check to EN 1992-1-1, sections 8 and 9, over the combinations.</summary>
	public class ResULSDetailingEC2 : ResListChecks
	{
	}
}
