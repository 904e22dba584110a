using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The ULS shear check to EN 1992-1-1, 6.2, over the combinations.</summary>
	public class ResULSShearEC2 : ResListChecks
	{
	}
}
