using System;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load vector: its components along X, Y and Z, also read by index (0, 1, 2); divided by a
	/// number component by component.
	/// </summary>
	[Serializable]
	public class LoadImpulse
	{
		public LoadImpulse()
			: this(0.0, 0.0, 0.0)
		{
		}

		public LoadImpulse(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public double X { get; set; }

		public double Y { get; set; }

		public double Z { get; set; }

		public double this[int index]
		{
			get
			{
				switch (index)
				{
					case 0:
						return X;
					case 1:
						return Y;
					case 2:
						return Z;
					default:
						throw new ArgumentOutOfRangeException(nameof(index));
				}
			}
		}

		public static LoadImpulse operator /(LoadImpulse impulse, double divisor)
		{
			return new LoadImpulse(impulse.X / divisor, impulse.Y / divisor, impulse.Z / divisor);
		}
	}
}
