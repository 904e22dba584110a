using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The ULS interaction of shear, torsion and bending to EN 1992-1-1, over the combinations.</summary>
	public class ResULSInteractionEC2 : ResListChecks
	{
	}
}
