namespace CI.Geometry2D
{
	/// <summary>Calculated characteristics of a section model: area, static and inertia moments, centroid, radii of gyration, section moduli, warping and torsion constants, shear centre and shear areas.</summary>
	public interface ISectModelCalcChar
	{
		double A { get; }

		double Sy { get; }

		double Sz { get; }

		double Iy { get; }

		double Iz { get; }

		double Dyz { get; }

		double Cgy { get; }

		double Cgz { get; }

		double Rgy { get; }

		double Rgz { get; }

		double E { get; }

		double Wely { get; }

		double Welz { get; }

		double Wply { get; }

		double Wplz { get; }

		double Iw { get; }

		double It { get; }

		double y0 { get; }

		double z0 { get; }

		double Ay { get; }

		double Az { get; }
	}
}
