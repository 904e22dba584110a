using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Characteristics of the regions of a cross-section. Arcs are followed by short chords; the
	/// openings of a region are taken out of it.
	/// </summary>
	public class CssCharacteristics : ICssCharacteristics
	{
		private const int ArcSteps = 180;

		/// <summary>
		/// Computes the characteristics of the given regions.
		/// </summary>
		public CssCharacteristics(IEnumerable<IRegion2D> regions)
		{
			// each closed polygon with its sign: +1 outline, -1 opening
			var polygons = new List<KeyValuePair<List<Point>, double>>();
			foreach (IRegion2D region in regions.Where(r => r?.Outline != null))
			{
				polygons.Add(new KeyValuePair<List<Point>, double>(GetPoints(region.Outline), 1.0));
				PaintingSurface += GetLength(region.Outline);
				foreach (IPolyLine2D opening in region.Openings)
				{
					polygons.Add(new KeyValuePair<List<Point>, double>(GetPoints(opening), -1.0));
					PaintingSurface += GetLength(opening);
				}
			}

			double a = 0, sx = 0, sy = 0, ixx = 0, iyy = 0, ixy = 0;
			foreach (var p in polygons)
			{
				double[] m = Moments(p.Key);
				double sign = p.Value * Math.Sign(m[0]);
				a += sign * m[0];
				sx += sign * m[1];
				sy += sign * m[2];
				ixx += sign * m[3];
				iyy += sign * m[4];
				ixy += sign * m[5];
			}

			A = a;
			Sx = sx;
			Sy = sy;
			if (Math.Abs(a) < 1e-20)
			{
				return;
			}

			Cgx = sy / a;
			Cgy = sx / a;
			Ix = ixx - a * Cgy * Cgy;
			Iy = iyy - a * Cgx * Cgx;
			Ixy = ixy - a * Cgx * Cgy;
			Rgx = Math.Sqrt(Math.Max(Ix, 0) / a);
			Rgy = Math.Sqrt(Math.Max(Iy, 0) / a);

			double mean = (Ix + Iy) / 2, r = Math.Sqrt(Math.Pow((Ix - Iy) / 2, 2) + Ixy * Ixy);
			I1 = mean + r;
			I2 = mean - r;
			// no principal direction where the second moments are alike in every direction
			Alpha = r > 1e-9 * (Ix + Iy) ? 0.5 * Math.Atan2(-2 * Ixy, Ix - Iy) : 0;
			Rg1 = Math.Sqrt(Math.Max(I1, 0) / a);
			Rg2 = Math.Sqrt(Math.Max(I2, 0) / a);

			// coordinates in the principal axes: u along the axis 1, v along the axis 2
			double c = Math.Cos(Alpha), s = Math.Sin(Alpha);
			var principal = polygons.Select(p => new KeyValuePair<List<Point>, double>(
				p.Key.Select(q => new Point((q.X - Cgx) * c + (q.Y - Cgy) * s, -(q.X - Cgx) * s + (q.Y - Cgy) * c)).ToList(), p.Value)).ToList();
			var all = principal.SelectMany(p => p.Key).ToList();
			double vMax = all.Max(q => Math.Abs(q.Y)), uMax = all.Max(q => Math.Abs(q.X));
			Wel1 = vMax > 0 ? I1 / vMax : 0;
			Wel2 = uMax > 0 ? I2 / uMax : 0;
			Wpl1 = Plastic(principal, q => q.Y);
			Wpl2 = Plastic(principal, q => q.X);
			principalPolygons = principal;
		}

		private readonly List<KeyValuePair<List<Point>, double>> principalPolygons;

		private double? av1;

		private double? av2;

		/// <summary>
		/// Shear area for a shear force along the principal axis 1 (bending about the axis 2).
		/// </summary>
		public double Av1
		{
			get { return (av1 ?? (av1 = ShearArea(principalPolygons, q => q.X, I2))).Value; }
		}

		/// <summary>
		/// Shear area for a shear force along the principal axis 2 (bending about the axis 1).
		/// </summary>
		public double Av2
		{
			get { return (av2 ?? (av2 = ShearArea(principalPolygons, q => q.Y, I1))).Value; }
		}

		public double A { get; }

		public double Cgx { get; }

		public double Cgy { get; }

		public double Ix { get; }

		public double Iy { get; }

		public double Sx { get; }

		public double Sy { get; }

		public double Rgx { get; }

		public double Rgy { get; }

		public double Ixy { get; }

		public double I1 { get; }

		public double I2 { get; }

		public double Alpha { get; }

		public double Rg1 { get; }

		public double Rg2 { get; }

		public double Wel1 { get; }

		public double Wel2 { get; }

		public double Wpl1 { get; }

		public double Wpl2 { get; }

		public double PaintingSurface { get; }

		/// <summary>
		/// The vertices of a closed polyline, arcs replaced by chords.
		/// </summary>
		internal static List<Point> GetPoints(IPolyLine2D polyline)
		{
			var points = new List<Point> { polyline.StartPoint };
			Point start = polyline.StartPoint;
			foreach (ISegment2D segment in polyline.Segments)
			{
				if (!(segment is LineSegment2D))
				{
					for (int i = 1; i < ArcSteps; i++)
					{
						points.Add(segment.GetPointOnSegment(ref start, (double)i / ArcSteps));
					}
				}

				points.Add(segment.EndPoint);
				start = segment.EndPoint;
			}

			if (points.Count > 1 && (points[points.Count - 1] - points[0]).Length < 1e-12)
			{
				points.RemoveAt(points.Count - 1);
			}

			return points;
		}

		private static double GetLength(IPolyLine2D polyline)
		{
			double length = 0;
			Point start = polyline.StartPoint;
			foreach (ISegment2D segment in polyline.Segments)
			{
				length += segment.GetLength(ref start);
				start = segment.EndPoint;
			}

			return length;
		}

		/// <summary>
		/// Signed area, first moments (about x, about y), second moments (about x, about y) and the
		/// product moment of a polygon about the origin.
		/// </summary>
		private static double[] Moments(IList<Point> p)
		{
			var m = new double[6];
			for (int i = 0; i < p.Count; i++)
			{
				Point a = p[i], b = p[(i + 1) % p.Count];
				double cross = a.X * b.Y - b.X * a.Y;
				m[0] += cross / 2;
				m[1] += (a.Y + b.Y) * cross / 6;
				m[2] += (a.X + b.X) * cross / 6;
				m[3] += (a.Y * a.Y + a.Y * b.Y + b.Y * b.Y) * cross / 12;
				m[4] += (a.X * a.X + a.X * b.X + b.X * b.X) * cross / 12;
				m[5] += (a.X * b.Y + 2 * a.X * a.Y + 2 * b.X * b.Y + b.X * a.Y) * cross / 24;
			}

			return m;
		}

		/// <summary>
		/// Plastic modulus for bending about the axis across which <paramref name="coordinate"/> is
		/// measured: the axis that halves the area is found, then the first moments of both halves
		/// about it are added.
		/// </summary>
		private static double Plastic(List<KeyValuePair<List<Point>, double>> polygons, Func<Point, double> coordinate)
		{
			double total = AreaAbove(polygons, coordinate, double.NegativeInfinity, out _);
			if (total <= 0)
			{
				return 0;
			}

			double lo = polygons.SelectMany(p => p.Key).Min(coordinate), hi = polygons.SelectMany(p => p.Key).Max(coordinate);
			for (int i = 0; i < 100 && hi - lo > 1e-12 * (1 + Math.Abs(hi)); i++)
			{
				double mid = (lo + hi) / 2;
				if (AreaAbove(polygons, coordinate, mid, out _) > total / 2)
				{
					lo = mid;
				}
				else
				{
					hi = mid;
				}
			}

			double axis = (lo + hi) / 2;
			double aboveArea = AreaAbove(polygons, coordinate, axis, out double aboveMoment);
			AreaAbove(polygons, coordinate, double.NegativeInfinity, out double totalMoment);
			double belowArea = total - aboveArea, belowMoment = totalMoment - aboveMoment;
			return (aboveMoment - axis * aboveArea) - (belowMoment - axis * belowArea);
		}

		/// <summary>
		/// Shear area of elastic beam theory, Av = I^2 / integral(S^2 / b) along the coordinate (taken
		/// from the centre of gravity): S is the first moment of the part beyond a level, b the width
		/// of the section at that level, both found on thin strips.
		/// </summary>
		private static double ShearArea(List<KeyValuePair<List<Point>, double>> polygons, Func<Point, double> coordinate, double inertia)
		{
			if (polygons == null || polygons.Count == 0 || inertia <= 0)
			{
				return 0;
			}

			const int strips = 400;
			double lo = polygons.SelectMany(p => p.Key).Min(coordinate), hi = polygons.SelectMany(p => p.Key).Max(coordinate);
			double h = (hi - lo) / strips;
			if (h <= 0)
			{
				return 0;
			}

			double integral = 0;
			double areaAboveBottom = AreaAbove(polygons, coordinate, lo, out _);
			for (int i = 0; i < strips; i++)
			{
				double top = lo + (i + 1) * h;
				double areaAboveTop = AreaAbove(polygons, coordinate, top, out _);
				double width = (areaAboveBottom - areaAboveTop) / h;
				areaAboveBottom = areaAboveTop;
				if (width <= 1e-12 * (hi - lo))
				{
					continue;
				}

				AreaAbove(polygons, coordinate, top - h / 2, out double firstMoment);
				integral += firstMoment * firstMoment / width * h;
			}

			return integral > 0 ? inertia * inertia / integral : 0;
		}

		/// <summary>
		/// Area of the part where the coordinate is above the level, and its first moment of that
		/// coordinate.
		/// </summary>
		private static double AreaAbove(List<KeyValuePair<List<Point>, double>> polygons, Func<Point, double> coordinate, double level, out double moment)
		{
			double area = 0;
			moment = 0;
			bool alongY = coordinate(new Point(0, 1)) != 0;
			foreach (var p in polygons)
			{
				List<Point> clipped = Clip(p.Key, coordinate, level);
				if (clipped.Count < 3)
				{
					continue;
				}

				double[] m = Moments(p.Key);
				double[] mc = Moments(clipped);
				double sign = p.Value * Math.Sign(m[0]);
				area += sign * mc[0];
				moment += sign * (alongY ? mc[1] : mc[2]);
			}

			return area;
		}

		/// <summary>
		/// The polygon cut to the half-plane where the coordinate is at least the level.
		/// </summary>
		private static List<Point> Clip(List<Point> polygon, Func<Point, double> coordinate, double level)
		{
			var result = new List<Point>();
			for (int i = 0; i < polygon.Count; i++)
			{
				Point a = polygon[i], b = polygon[(i + 1) % polygon.Count];
				double da = coordinate(a) - level, db = coordinate(b) - level;
				if (da >= 0)
				{
					result.Add(a);
				}

				if ((da >= 0) != (db >= 0))
				{
					double t = da / (da - db);
					result.Add(a + (b - a) * t);
				}
			}

			return result;
		}
	}
}
