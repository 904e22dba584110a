using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The SLS deflection of the member to EN 1992-1-1, 7.4.</summary>
	public class ResSLSDeflectionEC2 : IResOneCombiBase
	{
	}
}
