using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The ULS response to EN 1992-1-1 for one combination.</summary>
	public class ResULSResponseOneCombiEC2 : ResULSCheckResponseOneCombi
	{
	}
}
