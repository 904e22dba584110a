using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.CrossSection.Fibres
{
	/// <summary>
	/// A stress point of a cross-section: the coefficients that turn each internal force into the
	/// stress at the point (stress = force x coefficient), and the material there.
	/// </summary>
	public interface ICssFibre
	{
		/// <summary>Material at the fibre.</summary>
		IMaterial Material { get; }

		/// <summary>Normal stress per unit axial force N.</summary>
		double SigmaNCoeff { get; }

		/// <summary>Normal stress per unit moment about the x (major) axis.</summary>
		double SigmaMxCoeff { get; }

		/// <summary>Normal stress per unit moment about the y (minor) axis.</summary>
		double SigmaMyCoeff { get; }

		/// <summary>Shear stress per unit shear force along x.</summary>
		double TauXCoeff { get; }

		/// <summary>Shear stress per unit shear force along y.</summary>
		double TauYCoeff { get; }

		/// <summary>Shear stress per unit torsional moment.</summary>
		double TauTCoeff { get; }
	}
}
