using System;
using System.Windows;

namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// The principal values and directions of a plane symmetric tensor (stress, strain or membrane
	/// force) given by its components xx, yy and xy. The first value is the greater one. The
	/// callers name the same values in several ways (A, Sigma1, Eps1, Nx1, MainTension,
	/// MainStrainMax for the first; C, Sigma2, Eps2, Nx2, MainCompression, MainStrainMin for the
	/// second), and likewise the unit direction vectors.
	/// </summary>
	public class MainValues
	{
		private double xx;
		private double yy;
		private double xy;

		public MainValues(double xx, double yy, double xy)
		{
			this.xx = xx;
			this.yy = yy;
			this.xy = xy;
			this.Calculate();
		}

		public float A { get; private set; }

		public float C { get; private set; }

		/// <summary>The direction of the first principal value.</summary>
		public Vector PrincipalStress1 { get; private set; }

		/// <summary>The direction of the second principal value, normal to the first.</summary>
		public Vector PrincipalStress2 { get; private set; }

		public float Sigma1 => A;

		public float Sigma2 => C;

		public float Eps1 => A;

		public float Eps2 => C;

		public float Nx1 => A;

		public float Nx2 => C;

		public float MainTension => A;

		public float MainCompression => C;

		public float MainStrainMax => A;

		public float MainStrainMin => C;

		public Vector Eps1Dir => PrincipalStress1;

		public Vector Eps2Dir => PrincipalStress2;

		public Vector MainAlpha => PrincipalStress1;

		public Vector MainBeta => PrincipalStress2;

		public Vector MainStrainDirectionMax => PrincipalStress1;

		public Vector MainStrainDirectionMin => PrincipalStress2;

		public Vector Nx1Direction() => PrincipalStress1;

		public Vector Nx2Direction() => PrincipalStress2;

		/// <summary>Adds the components of another tensor, e.g. to average over the nodes of an element.</summary>
		public void Add(MainValues other)
		{
			this.xx += other.xx;
			this.yy += other.yy;
			this.xy += other.xy;
			this.Calculate();
		}

		/// <summary>Multiplies the components by a factor.</summary>
		public void Multiply(double factor)
		{
			this.xx *= factor;
			this.yy *= factor;
			this.xy *= factor;
			this.Calculate();
		}

		private void Calculate()
		{
			double centre = (this.xx + this.yy) / 2.0;
			double half = (this.xx - this.yy) / 2.0;
			double radius = Math.Sqrt((half * half) + (this.xy * this.xy));
			this.A = (float)(centre + radius);
			this.C = (float)(centre - radius);

			// The first direction is at angle alpha from the x axis, tan(2 alpha) = 2 xy / (xx - yy).
			double alpha = 0.5 * Math.Atan2(2.0 * this.xy, this.xx - this.yy);
			this.PrincipalStress1 = new Vector(Math.Cos(alpha), Math.Sin(alpha));
			this.PrincipalStress2 = new Vector(-Math.Sin(alpha), Math.Cos(alpha));
		}
	}
}
