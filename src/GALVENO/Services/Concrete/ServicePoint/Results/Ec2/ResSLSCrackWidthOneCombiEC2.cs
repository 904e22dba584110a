using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The SLS crack width to EN 1992-1-1, 7.3, for one combination; a width is null when it was not computed.</summary>
	public class ResSLSCrackWidthOneCombiEC2 : ResOneCombiBase
	{
		public double? W { get; set; }

		public double? Wlim { get; set; }
	}
}
