using System;
using System.Windows;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Builds cross-sections of the basic shapes: each one component, a region of the given
	/// material. The sections lie in the x (horizontal) - y (vertical) plane with the centre of
	/// their bounding box at the origin.
	/// </summary>
	public class CssFactory : ICssFactory
	{
		/// <summary>
		/// A factory handing out <paramref name="materialFactory"/> for the materials of its
		/// callers. The callers also hand over their storage and section library; the shapes built
		/// here are computed from their dimensions alone and need neither.
		/// </summary>
		public CssFactory(IMaterialFactory materialFactory, object containerStorage = null, object library = null)
		{
			MaterialFactory = materialFactory;
		}

		/// <summary>
		/// The factory of the materials.
		/// </summary>
		public IMaterialFactory MaterialFactory { get; }

		/// <summary>
		/// A solid rectangle <paramref name="width"/> wide and <paramref name="height"/> high.
		/// </summary>
		public ICrossSection CreateRectangle(double width, double height, IMaterial material, int id)
		{
			double x = width / 2, y = height / 2;
			return Create(id, CrossSectionType.Rectangle, material, new Region2D(Polygon(new Point(-x, -y), new Point(x, -y), new Point(x, y), new Point(-x, y))));
		}

		/// <summary>
		/// A T: the flange (<paramref name="width"/> by <paramref name="flangeThickness"/>) on top of
		/// the web (<paramref name="webThickness"/> thick), <paramref name="height"/> in all.
		/// </summary>
		public ICrossSection CreateTCrossSection(double width, double height, double webThickness, double flangeThickness, IMaterial material, int id)
		{
			return Create(id, CrossSectionType.TShape, material, new Region2D(TOutline(width, height, webThickness, flangeThickness, 1)));
		}

		/// <summary>
		/// A reversed T: as <see cref="CreateTCrossSection"/> with the flange at the bottom.
		/// </summary>
		public ICrossSection CreateCrossSectionTrev(double width, double height, double webThickness, double flangeThickness, IMaterial material, int id)
		{
			return Create(id, CrossSectionType.TShape, material, new Region2D(TOutline(width, height, webThickness, flangeThickness, -1)));
		}

		/// <summary>
		/// An I of two flanges (each of its own width and thickness) joined by the web,
		/// <paramref name="height"/> in all, the flanges and the web centred on the vertical axis.
		/// </summary>
		public ICrossSection CreateISection(double height, double upperFlangeWidth, double bottomFlangeWidth, double upperFlangeThickness, double bottomFlangeThickness, double webThickness, IMaterial material, int id)
		{
			double y = height / 2, t = upperFlangeWidth / 2, b = bottomFlangeWidth / 2, w = webThickness / 2;
			double yb = -y + bottomFlangeThickness, yt = y - upperFlangeThickness;
			return Create(id, CrossSectionType.WeldedI, material, new Region2D(Polygon(
				new Point(-b, -y), new Point(b, -y), new Point(b, yb), new Point(w, yb), new Point(w, yt), new Point(t, yt),
				new Point(t, y), new Point(-t, y), new Point(-t, yt), new Point(-w, yt), new Point(-w, yb), new Point(-b, yb))));
		}

		/// <summary>
		/// A trapezoid <paramref name="height"/> high, <paramref name="bottomWidth"/> wide at the bottom
		/// and <paramref name="topWidth"/> at the top, symmetric about the vertical axis.
		/// </summary>
		public ICrossSection CreateTrapezoid(double bottomWidth, double height, double topWidth, IMaterial material)
		{
			double b = bottomWidth / 2, t = topWidth / 2, y = height / 2;
			return Create(0, CrossSectionType.General, material, new Region2D(Polygon(new Point(-b, -y), new Point(b, -y), new Point(t, y), new Point(-t, y))));
		}

		/// <summary>
		/// A solid round bar of the given diameter.
		/// </summary>
		public ICrossSection CreateO(double diameter, IMaterial material, Guid guid)
		{
			CrossSection css = Create(0, CrossSectionType.Rod, material, new Region2D(Circle(diameter / 2)));
			css.Guid = guid;
			return css;
		}

		/// <summary>
		/// A circular hollow section of the given outer diameter and wall thickness.
		/// </summary>
		public ICrossSection CreateCHS(double diameter, double thickness, IMaterial material, Guid guid)
		{
			var region = new Region2D(Circle(diameter / 2));
			if (thickness > 0 && thickness < diameter / 2)
			{
				region.Openings.Add(Circle(diameter / 2 - thickness));
			}

			CrossSection css = Create(0, CrossSectionType.CHS, material, region);
			css.Guid = guid;
			return css;
		}

		private static CrossSection Create(int id, CrossSectionType type, IMaterial material, IRegion2D region)
		{
			var css = new CrossSection { Id = id };
			css.SetCrossSectionType(type);
			css.Components.Items.Add(new CssComponent { Id = 1, Geometry = region, Material = material });
			return css;
		}

		/// <summary>
		/// Outline of a T; <paramref name="side"/> 1 puts the flange on top, -1 at the bottom.
		/// </summary>
		private static IPolyLine2D TOutline(double width, double height, double webThickness, double flangeThickness, int side)
		{
			double b = width / 2, w = webThickness / 2, y = height / 2, f = y - flangeThickness;
			Point[] points =
			{
				new Point(-w, -y), new Point(w, -y), new Point(w, f), new Point(b, f),
				new Point(b, y), new Point(-b, y), new Point(-b, f), new Point(-w, f),
			};
			if (side < 0)
			{
				// mirrored about the horizontal axis, the order reversed to keep it anticlockwise
				Array.Reverse(points);
				for (int i = 0; i < points.Length; i++)
				{
					points[i].Y = -points[i].Y;
				}
			}

			return Polygon(points);
		}

		/// <summary>
		/// The closed polyline through the points.
		/// </summary>
		private static IPolyLine2D Polygon(params Point[] points)
		{
			var polyline = new PolyLine2D { StartPoint = points[0] };
			for (int i = 1; i < points.Length; i++)
			{
				polyline.Segments.Add(new LineSegment2D(points[i]));
			}

			polyline.Segments.Add(new LineSegment2D(points[0]));
			return polyline;
		}

		/// <summary>
		/// A circle of the given radius about the origin, anticlockwise from its rightmost point.
		/// </summary>
		private static IPolyLine2D Circle(double radius)
		{
			var polyline = new PolyLine2D { StartPoint = new Point(radius, 0) };
			polyline.Segments.Add(new CircularArcSegment2D(new Point(-radius, 0), new Point(0, radius)));
			polyline.Segments.Add(new CircularArcSegment2D(new Point(radius, 0), new Point(0, -radius)));
			return polyline;
		}
	}
}
