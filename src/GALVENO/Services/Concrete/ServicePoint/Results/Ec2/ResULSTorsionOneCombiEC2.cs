using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The ULS torsion check to EN 1992-1-1, 6.3, for one combination: the resistances.</summary>
	public class ResULSTorsionOneCombiEC2 : ResOneCombiBase
	{
		public double trdc { get; set; }

		public double trdmax { get; set; }

		public double trds { get; set; }

		/// <summary>The governing resistance.</summary>
		public double trd { get; set; }
	}
}
