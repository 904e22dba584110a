using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The ULS diagram capacity to EN 1992-1-1, over the combinations.</summary>
	public class ResULSDiagramCapacityEC2 : ResListChecks
	{
	}
}
