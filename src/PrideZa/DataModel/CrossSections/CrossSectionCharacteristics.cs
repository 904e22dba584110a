using System.Linq;

namespace PrideZa.DataModel.CrossSections
{
	/// <summary>
	/// Holds cross-section characteristics.
	/// </summary>
    public record CrossSectionCharacteristics : Entity
    {
		#region Fields

		/// <summary>
		/// Every field starts at 0, so any property left out of the initializer reads as 0. A 0
		/// here cannot be told apart from a value that was set to 0.
		/// </summary>
		private readonly double a = 0;

		private readonly double av1 = 0;

		private readonly double av2 = 0;

		private readonly double sx = 0;

		private readonly double sy = 0;

		private readonly double ix = 0;

		private readonly double iy = 0;

		/// <summary>
		/// The product moment can be negative, unlike Ix and Iy. It is 0 for sections that are
		/// symmetric about either axis.
		/// </summary>
		private readonly double ixy = 0;

		private readonly double it = 0;

		private readonly double c = 0;

		/// <summary>
		/// The summary gives this value in mm⁶, so 1e12 mm⁶ is 1e-6 m⁶. Keep the stated units
		/// consistent when filling these properties.
		/// </summary>
		private readonly double iw = 0;

		/// <summary>
		/// Index 1 pairs with the v axis and index 2 with the u axis. The same pairing holds for
		/// Av1 and Av2.
		/// </summary>
		private readonly double wpl1 = 0;

		private readonly double wpl2 = 0;

		/// <summary>
		/// Wel1 and Wel2 belong to two separate stress points, so the two values may differ even
		/// for one axis.
		/// </summary>
		private readonly double wel1 = 0;

		private readonly double wel2 = 0;

		/// <summary>
		/// Both coordinates are in mm and give the offset of the shear centre. They are 0 when the
		/// shear centre lies at the origin.
		/// </summary>
		private readonly double x0 = 0;

		private readonly double y0 = 0;

		#endregion

		#region Properties

		/// <summary>
		/// Area of cross-section.
		/// </summary>
		public double A
		{ 
			get => a;
			init => a = value;
		}
		
		/// <summary>
		/// Shear area in major v axis.
		/// </summary>
		public double Av1
		{
			get => av1;
			init => av1 = value;
		}
		/// <summary>
		/// Shear area in minor u axis.
		/// </summary>
		public double Av2
		{
			get => av2;
			init => av2 = value;
		}

		/// <summary>
		/// Static moment about x-x axis.
		/// </summary>
		public double Sx
		{
			get => sx;
			init => sx = value;
		}

		/// <summary>
		/// Static moment about y-y axis.
		/// </summary>
		public double Sy
		{
			get => sy;
			init => sy = value;
		}

		/// <summary>
		/// Second moment of area about x-x axis.
		/// </summary>
		public double Ix
		{
			get => ix;
			init => ix = value;
		}

		/// <summary>
		/// Second moment of area about y-y axis.
		/// </summary>
		public double Iy
		{
			get => iy;
			init => iy = value;
		}

		/// <summary>
		/// Product second moment of area about x-y axis.
		/// </summary>
		public double Ixy
		{
			get => ixy;
			init => ixy = value;
		}

		/// <summary>
		/// Torsional constant.
		/// </summary>
		public double It
		{
			get => it;
			init => it = value;
		}

		/// <summary>
		/// Warping parameter distance of shear center from "centroid".
		/// </summary>
        public double C
        {
            get => c;
            init => c = value;
        }

		/// <summary>
		/// Warping constant (sectorial) [mm<sup>6</sup>].
		/// </summary>
		/// <remarks>
		/// Used only in buckling analysis and ultimate check (XSecUlt, XSecUlt2). Not required for other analyses.
		/// </remarks>
		public double Iw
        {
            get => iw;
            init => iw = value;
        }

		/// <summary>
		/// Plastic section modulus about v axis [mm<sup>3</sup>].
		/// </summary>
		public double Wpl1
        {
            get => wpl1;
            init => wpl1 = value;
        }

		/// <summary>
		/// Plastic section modulus about u axis [mm<sup>3</sup>].
		/// </summary>
		public double Wpl2
        {
            get => wpl2;
            init => wpl2 = value;
        }

		/// <summary>
		/// Elastic section moduli value for the elastic stress calculation at point 1 [mm<sup>3</sup>].
		/// </summary>
		public double Wel1
        {
            get => wel1;
            init => wel1 = value;
        }

		/// <summary>
		/// Elastic section moduli value for the elastic stress calculation at point 2 [mm<sup>3</sup>].
		/// </summary>
		public double Wel2
        {
            get => wel2;
            init => wel2 = value;
        }

		/// <summary>
		/// u coordinate of shear center in XU coordinates - major principal axis v of the cross-section [mm].
		/// </summary>
		public double X0
		{
			get => x0;
			init => x0 = value;
		}

		/// <summary>
		/// v coordinate of shear center in XU coordinates - minor principal axis u of the cross-section [mm].
		/// </summary>
		public double Y0
		{
            get => y0;
            init => y0 = value;
        }

		#endregion
	}
}
