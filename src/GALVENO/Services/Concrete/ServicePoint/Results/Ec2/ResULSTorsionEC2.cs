using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The ULS torsion check to EN 1992-1-1, 6.3, over the combinations.</summary>
	public class ResULSTorsionEC2 : ResListChecks
	{
	}
}
