namespace CI.Common
{
	/// <summary>
	/// Internal forces of a member section: axial force N, shear forces Qy, Qz, torsion Mx and
	/// bending moments My, Mz.
	/// </summary>
	public class InternalForce : CI.Analysis.IInternalForce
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

		/// <summary>A copy of <paramref name="source"/> (null gives zero forces).</summary>
		public InternalForce(InternalForce source)
		{
			AddAssign(source);
		}

		/// <summary>The sum of two forces (a null one adds nothing).</summary>
		public InternalForce(InternalForce first, InternalForce second)
		{
			AddAssign(first);
			AddAssign(second);
		}

		/// <summary>
		/// The force at <paramref name="position"/> interpolated linearly between <paramref name="force1"/>
		/// at <paramref name="position1"/> and <paramref name="force2"/> at <paramref name="position2"/>.
		/// </summary>
		public static InternalForce Create(double position1, double position2, double position, InternalForce force1, InternalForce force2)
		{
			double length = position2 - position1;
			double t = CI.Extension.IsZero(length) ? 0.0 : (position - position1) / length;
			return new InternalForce(force1.Multiply(1.0 - t), force2.Multiply(t));
		}

		public double N { get; set; }

		public double Qy { get; set; }

		public double Qz { get; set; }

		public double Mx { get; set; }

		public double My { get; set; }

		public double Mz { get; set; }

		/// <summary>The in-plane names of a 2D member: the shear force Vy (the same as Qy).</summary>
		public double Vy { get { return Qy; } set { Qy = value; } }

		/// <summary>The shear force of a 2D member (Qy).</summary>
		public double Shear { get { return Qy; } set { Qy = value; } }

		/// <summary>The normal (axial) force of a 2D member (N).</summary>
		public double Normal { get { return N; } set { N = value; } }

		/// <summary>The bending moment of a 2D member (Mz).</summary>
		public double Moment { get { return Mz; } set { Mz = value; } }

		/// <summary>Equal when all six components are equal (the check-combination comparers merge by this).</summary>
		public override bool Equals(object obj) => obj is InternalForce f && N == f.N && Qy == f.Qy && Qz == f.Qz && Mx == f.Mx && My == f.My && Mz == f.Mz;

		public override int GetHashCode() => (N, Qy, Qz, Mx, My, Mz).GetHashCode();

		/// <summary>All components are zero.</summary>
		public bool IsEmpty()
		{
			return CI.Extension.IsZero(N) && CI.Extension.IsZero(Qy) && CI.Extension.IsZero(Qz)
				&& CI.Extension.IsZero(Mx) && CI.Extension.IsZero(My) && CI.Extension.IsZero(Mz);
		}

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

		/// <summary>A new force: every component times the factor.</summary>
		public InternalForce Multiply(double factor)
		{
			return new InternalForce(N * factor, Qy * factor, Qz * factor, Mx * factor, My * factor, Mz * factor);
		}

		public static InternalForce operator -(InternalForce a, InternalForce b)
		{
			var difference = new InternalForce();
			difference.AddAssign(a);
			difference.AddAssign(b?.Multiply(-1.0));
			return difference;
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
