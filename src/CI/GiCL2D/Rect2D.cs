using System;
using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>An axis-aligned 2D rectangle given by two corners; it grows to hold added points.</summary>
	[Serializable]
	public struct Rect2D
	{
		private bool isSet;

		public Rect2D(Point corner1, Point corner2)
		{
			Left = System.Math.Min(corner1.X, corner2.X);
			Right = System.Math.Max(corner1.X, corner2.X);
			Bottom = System.Math.Min(corner1.Y, corner2.Y);
			Top = System.Math.Max(corner1.Y, corner2.Y);
			isSet = true;
		}

		public double Left { get; private set; }

		public double Right { get; private set; }

		public double Bottom { get; private set; }

		public double Top { get; private set; }

		public double Width => Right - Left;

		public double Height => Top - Bottom;

		public Point Center => new Point((Left + Right) / 2, (Bottom + Top) / 2);

		/// <summary>Grows the rectangle to hold <paramref name="point"/> (an empty one becomes that point).</summary>
		public void Union(Point point)
		{
			this = isSet ? new Rect2D(new Point(System.Math.Min(Left, point.X), System.Math.Min(Bottom, point.Y)), new Point(System.Math.Max(Right, point.X), System.Math.Max(Top, point.Y))) : new Rect2D(point, point);
		}

		/// <summary>Grows the rectangle to hold <paramref name="point"/>.</summary>
		public void ExtendTo(Point point) => Union(point);
	}
}
