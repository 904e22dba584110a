using System;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Builds cross-sections of the basic shapes: each one component, a parametric shape of
	/// CI.Geometry2D in the given material, lying in the x (horizontal) - y (vertical) plane with
	/// the centre of its bounding box at the origin.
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
			return Create(id, CrossSectionType.Rectangle, material, new Rectangle2D(width, height, true));
		}

		/// <summary>
		/// A T: the flange (<paramref name="width"/> by <paramref name="flangeThickness"/>) on top of
		/// the web (<paramref name="webThickness"/> thick), <paramref name="height"/> in all.
		/// </summary>
		public ICrossSection CreateTCrossSection(double width, double height, double webThickness, double flangeThickness, IMaterial material, int id)
		{
			return Create(id, CrossSectionType.TShape, material, new ShapeT(width, height, flangeThickness, webThickness));
		}

		/// <summary>
		/// A reversed T: as <see cref="CreateTCrossSection"/> with the flange at the bottom (an I
		/// whose top flange is no wider than the web and has no thickness).
		/// </summary>
		public ICrossSection CreateCrossSectionTrev(double width, double height, double webThickness, double flangeThickness, IMaterial material, int id)
		{
			return Create(id, CrossSectionType.TShape, material, new ShapeIBase(webThickness, width, height, 0, flangeThickness, webThickness, 0, 0));
		}

		/// <summary>
		/// An I of two flanges (each of its own width and thickness) joined by the web,
		/// <paramref name="height"/> in all, the flanges and the web centred on the vertical axis.
		/// </summary>
		public ICrossSection CreateISection(double height, double upperFlangeWidth, double bottomFlangeWidth, double upperFlangeThickness, double bottomFlangeThickness, double webThickness, IMaterial material, int id)
		{
			return Create(id, CrossSectionType.WeldedI, material, new ShapeIBase(upperFlangeWidth, bottomFlangeWidth, height, upperFlangeThickness, bottomFlangeThickness, webThickness, 0, 0));
		}

		/// <summary>
		/// A trapezoid <paramref name="height"/> high, <paramref name="bottomWidth"/> wide at the bottom
		/// and <paramref name="topWidth"/> at the top, symmetric about the vertical axis.
		/// </summary>
		public ICrossSection CreateTrapezoid(double bottomWidth, double height, double topWidth, IMaterial material)
		{
			return Create(0, CrossSectionType.General, material, new Trapezoid1(height, topWidth, bottomWidth));
		}

		/// <summary>
		/// A solid round bar of the given diameter.
		/// </summary>
		public ICrossSection CreateO(double diameter, IMaterial material, Guid guid)
		{
			CrossSection css = Create(0, CrossSectionType.Rod, material, new ShapeO(diameter));
			css.Guid = guid;
			return css;
		}

		/// <summary>
		/// A circular hollow section of the given outer radius and wall thickness.
		/// </summary>
		public ICrossSection CreateCHS(double radius, double thickness, IMaterial material, Guid guid)
		{
			CrossSection css = Create(0, CrossSectionType.CHS, material, new CssSteelCircularHollow { Radius = radius, Thickness = thickness });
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
	}
}
