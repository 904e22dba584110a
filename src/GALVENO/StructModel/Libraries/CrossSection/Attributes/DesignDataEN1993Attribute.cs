namespace GALVENO.StructModel.Libraries.CrossSection.Attributes
{
	/// <summary>
	/// Design data to EN 1993-1-1 attached to a cross-section, taking precedence over the values
	/// derived from its geometry: the buckling curves and the data for the critical moment of
	/// lateral-torsional buckling.
	/// </summary>
	public class DesignDataEN1993Attribute
	{
		/// <summary>Buckling curve ('0', 'a', 'b', 'c' or 'd') for flexural buckling about y-y.</summary>
		public char BucklingCurveYY { get; set; }

		/// <summary>Buckling curve for flexural buckling about z-z.</summary>
		public char BucklingCurveZZ { get; set; }

		/// <summary>Buckling curve for lateral-torsional buckling.</summary>
		public char BucklingCurveLTB { get; set; }

		/// <summary>Distance of the point of load application from the shear centre.</summary>
		public double Zg { get; set; }

		/// <summary>Monosymmetry parameter zj.</summary>
		public double Zj { get; set; }

		/// <summary>Second moment of area of the compression flange about the minor axis.</summary>
		public double Ifc { get; set; }

		/// <summary>Second moment of area of the tension flange about the minor axis.</summary>
		public double Ift { get; set; }
	}
}
