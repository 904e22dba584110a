using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The ULS shear check to EN 1992-1-1, 6.2, for one combination: the design shear force and the resistances.</summary>
	public class ResULSShearOneCombiEC2 : ResOneCombiBase
	{
		public double ved { get; set; }

		/// <summary>Resistance without shear reinforcement, 6.2.2.</summary>
		public double vrdc { get; set; }

		public double vrdr { get; set; }

		/// <summary>Resistance limited by crushing of the struts.</summary>
		public double vrdmax { get; set; }

		/// <summary>Resistance of the shear reinforcement.</summary>
		public double vrds { get; set; }

		/// <summary>The governing resistance.</summary>
		public double vrd { get; set; }
	}
}
