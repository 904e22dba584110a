using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.CssData.Shapes;
using SyneLin.GeometricItems;
using Polyline = PrideZa.CssData.Shapes.Polyline;

namespace PrideZa.CssData.Conversion
{
	/// <summary>
	/// Turns a cross-section of the structural model (SM) back into a shape: a single component of
	/// a parametric geometry type gives the shape of those dimensions, anything else a general steel
	/// shape of the components' regions.
	/// </summary>
	public static class SMToShapeConverter
	{
		/// <summary>
		/// The shape of <paramref name="css"/>; <paramref name="materials"/> gets the materials of
		/// the shape's material slots, in slot order.
		/// </summary>
		public static ICssShape Convert(ICrossSection css, out List<IMaterial> materials)
		{
			List<ICssComponent> components = css.Components.Items.Cast<ICssComponent>().ToList();
			if (components.Count == 1)
			{
				ICssShape shape = ConvertRegion(components[0].Geometry, components[0].Material is IMatConcrete);
				if (shape != null)
				{
					materials = new List<IMaterial> { components[0].Material };
					return shape;
				}
			}

			materials = components.Select(c => c.Material).Distinct().ToList();
			List<IMaterial> slots = materials;
			return new ShapeSteelGcss(new GcssShapeData(components.Select(c => new GcssComponent(c.Geometry.ToRegion(), slots.IndexOf(c.Material))).ToList()));
		}

		/// <summary>The polyline given in the SVG-style form of the geometric items (a start point, then lines and arcs).</summary>
		public static Polyline ConvertPolyline(SyneLin.GeometricItems.Polyline source)
		{
			if (source == null || source.Segments.Count == 0)
			{
				return null;
			}

			Segment start = source.Segments[0];
			if (start.Type != SegmentType.StartPoint)
			{
				throw new NotSupportedException("A polyline must begin with its start point");
			}

			var segments = new List<PolylineSegment>(source.Segments.Count - 1);
			foreach (Segment segment in source.Segments.Skip(1))
			{
				List<double> c = segment.Coordinates;
				switch (segment.Type)
				{
					case SegmentType.Line:
						segments.Add(new Shapes.LineSegment(new Point2D(c[0], c[1])));
						break;
					case SegmentType.Arc:
						segments.Add(new CircularArcSegment(new Point2D(c[3], c[4]), c[0], (int)c[1], (int)c[2]));
						break;
					default:
						throw new NotSupportedException($"Segment type {segment.Type} is not supported");
				}
			}

			return new Polyline(new Point2D(start.Coordinates[0], start.Coordinates[1]), segments);
		}

		private static ICssShape ConvertRegion(IRegion2D region, bool concrete)
		{
			switch (region)
			{
				case CssSteelShapeIrec s:
					return new ShapeSteelI { Height = s.Height, Width = s.Width, FlangeThickness = s.FlangeThickness, WebThickness = s.WebThickness, WebFlangeRadius = s.Arc, EdgeRadius = s.R2, FlangeTaper = s.FlangeSlope };
				case CssSteelShapeTrec s:
					return new ShapeSteelT { Height = s.Height, Width = s.Width, FlangeThickness = s.Tf, WebThickness = s.Tw };
				case CssSteelChannel s:
					return new ShapeSteelChannel { Height = s.Depth, Width = s.Width, FlangeThickness = s.Tf, WebThickness = s.Tw, WebFlangeRadius = s.Rw, EdgeRadius = s.R1, FlangeTaper = s.FlangeSlope };
				case CssSteelAngle s:
					return new ShapeSteelAngle { Height = s.Depth, Width = s.Width, Thickness = s.Thickness, InnerRadius = s.Rw };
				case CssSteelCircularHollow s:
					return new ShapeSteelCircularHollow { Diameter = 2 * s.Radius, Thickness = s.Thickness };
				case CssSteelRectangularHollow s:
					return new ShapeSteelRectangularHollow { Height = s.Depth, Width = s.Width, Thickness = s.Thickness, InnerRadius = Math.Max(0, s.OuterRadius - s.Thickness) };
				case Rectangle2D s:
					double width = s.OrientationHorizontal ? s.Width : s.Height, height = s.OrientationHorizontal ? s.Height : s.Width;
					return concrete ? new ShapeConcreteRectangle { Width = width, Height = height } : new ShapeSteelRectangle { Width = width, Height = height };
				case ShapeO s:
					return concrete ? new ShapeConcreteO { Diameter = s.Diameter, Alfa = s.ArcDiscrAngle } : new ShapeSteelRound { Diameter = s.Diameter, DiscretisationAngle = s.ArcDiscrAngle };
				case ShapeT s when concrete:
					return new ShapeConcreteT { Width = s.Width, Height = s.Height, Th = s.FlangeThickness, Sh = s.WebThickness };
				case ShapeU s when concrete:
					return new ShapeConcreteU { B = s.Width, H = s.Height, Tb = s.BottomThickness, Tl = s.LeftThickness, Tr = s.RightThickness };
				default:
					return null;
			}
		}
	}
}
