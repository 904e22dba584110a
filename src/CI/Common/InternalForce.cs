namespace CI.Common
{
	/// <summary>
	/// Internal forces of a member section: axial force N, shear forces Qy, Qz, torsion Mx and
	/// bending moments My, Mz.
	/// </summary>
	public class InternalForce
	{
		public InternalForce()
		{
		}

		public InternalForce(double n, double qy, double qz, double mx, double my, double mz)
		{
			N = n;
			Qy = qy;
			Qz = qz;
			Mx = mx;
			My = my;
			Mz = mz;
		}

		public double N { get; set; }

		public double Qy { get; set; }

		public double Qz { get; set; }

		public double Mx { get; set; }

		public double My { get; set; }

		public double Mz { get; set; }

		/// <summary>Adds the components of <paramref name="other"/> to this force (null adds nothing).</summary>
		public void AddAssign(InternalForce other)
		{
			if (other == null)
				return;
			N += other.N;
			Qy += other.Qy;
			Qz += other.Qz;
			Mx += other.Mx;
			My += other.My;
			Mz += other.Mz;
		}

		public static InternalForce operator +(InternalForce a, InternalForce b)
		{
			var sum = new InternalForce();
			sum.AddAssign(a);
			sum.AddAssign(b);
			return sum;
		}
	}
}
