using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The ULS interaction of shear, torsion and bending to EN 1992-1-1, for one combination.</summary>
	public class ResULSInteractionOneCombiEC2 : ResOneCombiBase
	{
		/// <summary>The shear check the interaction is based on.</summary>
		public ResULSShearOneCombiEC2 shear { get; set; }

		public double CheckValueShearAndTorsion { get; set; }

		public double CheckValueShearTorsionAndBending { get; set; }
	}
}
