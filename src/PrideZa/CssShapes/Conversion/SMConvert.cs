using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.CssData.Conversion;
using PrideZa.CssData.Data;
using PrideZa.CssData.Shapes;
using SyneLin.GeometricItems;
using SyneLin.MPRL;
using Polyline = PrideZa.CssData.Shapes.Polyline;

namespace PrideZa.CssShapes.Conversion
{
	/// <summary>
	/// Builds the cross-section of the structural model (SM) from a shape and its materials: the
	/// geometry of each component is worked out from the shape's dimensions (metres), lying in the
	/// x (horizontal) - y (vertical) plane, centred on the origin as the geometry types of
	/// CI.Geometry2D are.
	/// </summary>
	public static class SMConvert
	{
		/// <summary>
		/// The cross-section of the shape of <paramref name="cssInfo"/>; material slot i of the shape
		/// takes <paramref name="materials"/>[i] (null where the list is shorter).
		/// </summary>
		/// <exception cref="NotSupportedException">The shape carries no dimensions its geometry can be built from.</exception>
		public static ICrossSection ToSM(CssInfo cssInfo, List<IMaterial> materials, string name, IGetMprlElement getMprlElement)
		{
			var css = new CrossSection { Name = name, LongName = cssInfo.UserName };
			IMaterial Material(int slot) => materials != null && slot < materials.Count ? materials[slot] : null;

			if (cssInfo.Shape is ShapeSteelGcss gcss)
			{
				css.SetCrossSectionType(CrossSectionType.General);
				int id = 1;
				foreach (GcssComponent component in gcss.Data?.Components ?? Array.Empty<GcssComponent>())
				{
					css.Components.Items.Add(new CssComponent { Id = id++, Geometry = component.Geometry.ToIRegion2D(), Material = Material(component.MaterialIndex) });
				}

				return css;
			}

			(CrossSectionType type, IRegion2D region) = CreateRegion(cssInfo.Shape);
			css.SetCrossSectionType(type);
			css.Components.Items.Add(new CssComponent { Id = 1, Geometry = region, Material = Material(0) });
			return css;
		}

		/// <summary>The polyline of the shape in the SVG-style form of the geometric items.</summary>
		public static SyneLin.GeometricItems.Polyline ConvertPolyline(Polyline source)
		{
			if (source == null)
			{
				return null;
			}

			var result = new SyneLin.GeometricItems.Polyline();
			result.Segments.Add(Segment.StartPoint(source.StartPoint.X, source.StartPoint.Y));
			foreach (PolylineSegment segment in source.Segments)
			{
				switch (segment)
				{
					case CssData.Shapes.LineSegment line:
						result.Segments.Add(Segment.LineSegment(line.EndPoint.X, line.EndPoint.Y));
						break;
					case CircularArcSegment arc:
						result.Segments.Add(Segment.ArcSegment(arc.Radius, arc.LargeArcFlag, arc.SweepFlag, arc.EndPoint.X, arc.EndPoint.Y));
						break;
					default:
						throw new NotSupportedException($"Segment type {segment.GetType().Name} is not supported");
				}
			}

			return result;
		}

		private static (CrossSectionType, IRegion2D) CreateRegion(ICssShape shape)
		{
			switch (shape)
			{
				case ShapeSteelI s:
					return (CrossSectionType.RolledISection, new CssSteelShapeIrec { Height = s.Height, Width = s.Width, FlangeThickness = s.FlangeThickness, WebThickness = s.WebThickness, Arc = s.WebFlangeRadius, R2 = s.EdgeRadius, FlangeSlope = s.FlangeTaper });
				case ShapeSteelT s:
					return (CrossSectionType.TShape, Mirror(new CssSteelShapeTrec { Height = s.Height, Width = s.Width, Tf = s.FlangeThickness, Tw = s.WebThickness }, s.MirrorY, false));
				case ShapeSteelChannel s:
					return (CrossSectionType.RolledUSection, Mirror(new CssSteelChannel { Depth = s.Height, Width = s.Width, Tf = s.FlangeThickness, Tw = s.WebThickness, Rw = s.WebFlangeRadius, R1 = s.EdgeRadius, FlangeSlope = s.FlangeTaper }, false, s.MirrorZ));
				case ShapeSteelAngle s:
					return (CrossSectionType.RolledLSection, Mirror(new CssSteelAngle { Depth = s.Height, Width = s.Width, Thickness = s.Thickness, Rw = s.InnerRadius }, s.MirrorY, s.MirrorZ));
				case ShapeSteelRectangle s:
					return (CrossSectionType.Plate, new Rectangle2D(s.Width, s.Height, true));
				case ShapeSteelRound s:
					return (CrossSectionType.Rod, new ShapeO(s.Diameter) { ArcDiscrAngle = s.DiscretisationAngle });
				case ShapeSteelCircularHollow s:
					return (CrossSectionType.CHS, new CssSteelCircularHollow { Radius = s.Diameter / 2, Thickness = s.Thickness });
				case ShapeSteelRectangularHollow s:
					// The outer corners are rounded by the inner radius plus the wall.
					return (CrossSectionType.RHS, new CssSteelRectangularHollow { Depth = s.Height, Width = s.Width, Thickness = s.Thickness, OuterRadius = s.InnerRadius > 0 ? s.InnerRadius + s.Thickness : 0 });
				case ShapeConcreteRectangle s:
					return (CrossSectionType.ConcreteCrossSection, new Rectangle2D(s.Width, s.Height, true));
				case ShapeConcreteT s:
					return (CrossSectionType.ConcreteCrossSection, new ShapeT(s.Width, s.Height, s.Th, s.Sh));
				case ShapeConcreteTInverted s:
					return (CrossSectionType.ConcreteCrossSection, Mirror(new ShapeT(s.Width, s.Height, s.Th, s.Sh), false, true));
				case ShapeConcreteOval s:
					// Straight sides closed by half circles across the smaller dimension.
					return (CrossSectionType.ConcreteCrossSection, new Region2D(OutlineBuilder.RoundedRectangle(s.Width, s.Height, Math.Min(s.Width, s.Height) / 2)) { ArcDiscrAngle = s.Alfa });
				case ShapeThinWalledCircularHollow s:
					return (CrossSectionType.CHS, new CssSteelCircularHollow { Radius = s.Diameter / 2, Thickness = s.Thickness });
				case ShapeThinWalledRectangularHollow s:
					return (CrossSectionType.RHSCF, new CssSteelRectangularHollow { Depth = s.Height, Width = s.Width, Thickness = s.Thickness, OuterRadius = s.InnerRadius > 0 ? s.InnerRadius + s.Thickness : 0 });
				case ShapeConcreteU s:
					return (CrossSectionType.ConcreteCrossSection, new ShapeU(s.B, s.H, s.Tb, s.Tl, s.Tr));
				case ShapeConcreteO s:
					return (CrossSectionType.ConcreteCrossSection, new ShapeO(s.Diameter) { ArcDiscrAngle = s.Alfa });
				case ShapeConcreteRectangleHollow s:
					return (CrossSectionType.ConcreteCrossSection, RectangleHollow(s));
				default:
					throw new NotSupportedException($"Shape {shape?.GetType().Name} can't be built into a cross-section");
			}
		}

		/// <summary>A rectangle with a rectangular opening inset by each wall's own thickness.</summary>
		private static IRegion2D RectangleHollow(ShapeConcreteRectangleHollow s)
		{
			double b = s.Width / 2, h = s.Height / 2;
			PolyLine2D opening = new OutlineBuilder(-b + s.ThickLeft, -h + s.ThickBottom)
				.Line(b - s.ThickRight, -h + s.ThickBottom).Line(b - s.ThickRight, h - s.ThickTop).Line(-b + s.ThickLeft, h - s.ThickTop)
				.Close();
			return new Region2D(OutlineBuilder.RoundedRectangle(s.Width, s.Height, 0), new[] { opening });
		}

		/// <summary>The region flipped horizontally (<paramref name="mirrorY"/>) and/or vertically (<paramref name="mirrorZ"/>).</summary>
		private static IRegion2D Mirror(IRegion2D region, bool mirrorY, bool mirrorZ)
		{
			if (!mirrorY && !mirrorZ)
			{
				return region;
			}

			var matrix = new Matrix(mirrorY ? -1 : 1, 0, 0, mirrorZ ? -1 : 1, 0, 0);
			return Region2DTransform.Transform(region, ref matrix);
		}
	}
}
