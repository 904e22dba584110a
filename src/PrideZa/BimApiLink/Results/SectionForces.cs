namespace PrideZa.BimApiLink.Results
{
	/// <summary>Internal forces at one relative position (0 to 1) along a member.</summary>
	public class SectionForces
	{
		public SectionForces(double position, double n, double vy, double vz, double mx, double my, double mz)
		{
			Position = position;
			N = n;
			Vy = vy;
			Vz = vz;
			Mx = mx;
			My = my;
			Mz = mz;
		}

		public double Position { get; }

		public double N { get; }

		public double Vy { get; }

		public double Vz { get; }

		public double Mx { get; }

		public double My { get; }

		public double Mz { get; }
	}
}
