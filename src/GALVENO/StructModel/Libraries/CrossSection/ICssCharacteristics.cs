namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Characteristics of a cross-section computed from its components: area, centre of gravity,
	/// second moments about the centroidal axes (x horizontal, y vertical) and the principal axes
	/// (1 and 2), radii of gyration, elastic and plastic section moduli and the perimeter.
	/// </summary>
	public interface ICssCharacteristics
	{
		/// <summary>Area.</summary>
		double A { get; }

		/// <summary>X coordinate of the centre of gravity.</summary>
		double Cgx { get; }

		/// <summary>Y coordinate of the centre of gravity.</summary>
		double Cgy { get; }

		/// <summary>Second moment about the horizontal centroidal axis.</summary>
		double Ix { get; }

		/// <summary>Second moment about the vertical centroidal axis.</summary>
		double Iy { get; }

		/// <summary>First (statical) moment about the horizontal axis (x) of the section's system.</summary>
		double Sx { get; }

		/// <summary>First (statical) moment about the vertical axis (y) of the section's system.</summary>
		double Sy { get; }

		/// <summary>Radius of gyration about the horizontal centroidal axis.</summary>
		double Rgx { get; }

		/// <summary>Radius of gyration about the vertical centroidal axis.</summary>
		double Rgy { get; }

		/// <summary>Product moment about the centroidal axes.</summary>
		double Ixy { get; }

		/// <summary>Second moment about the principal axis 1 (the major one).</summary>
		double I1 { get; }

		/// <summary>Second moment about the principal axis 2 (the minor one).</summary>
		double I2 { get; }

		/// <summary>Angle (radians) from the x axis to the principal axis 1.</summary>
		double Alpha { get; }

		/// <summary>Radius of gyration about the axis 1.</summary>
		double Rg1 { get; }

		/// <summary>Radius of gyration about the axis 2.</summary>
		double Rg2 { get; }

		/// <summary>Elastic section modulus about the axis 1.</summary>
		double Wel1 { get; }

		/// <summary>Elastic section modulus about the axis 2.</summary>
		double Wel2 { get; }

		/// <summary>Plastic section modulus about the axis 1.</summary>
		double Wpl1 { get; }

		/// <summary>Plastic section modulus about the axis 2.</summary>
		double Wpl2 { get; }

		/// <summary>Perimeter of the section (outlines and openings): the surface to paint a unit length.</summary>
		double PaintingSurface { get; }

		/// <summary>
		/// Shear area for a shear force along the principal axis 1.
		/// </summary>
		double Av1 { get; }

		/// <summary>
		/// Shear area for a shear force along the principal axis 2.
		/// </summary>
		double Av2 { get; }
	}
}
