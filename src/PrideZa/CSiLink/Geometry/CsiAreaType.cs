using PrideZa.BimApi;
using PrideZa.Plugin;
using plugin = PrideZa.Plugin;

namespace PrideZa.CSiLink.Geometry
{
	/// <summary>
	/// Type of CSi area
	/// </summary>
	internal enum CsiAreaType
	{
		/// <summary>
		/// Default value, holding no CSi area type; the other members follow the wall, slab, deck,
		/// shell, plate and membrane behaviours described on each.
		/// </summary>
		None,
		/// <summary>
		/// Wall only in the x-z or y-z planes and has no out-of-plane bending stiffness
		/// </summary>
		Wall,
		/// <summary>
		/// Normal to the z axis, and has no in-plane stiffness for the x and y directions
		/// </summary>
		Slab,
		/// <summary>
		/// Normal to the z axis depends on diaphragm
		/// </summary>
		Deck,
		/// <summary>
		/// Area with out-of-plane behaviour as shell element with thin behaviour and in-plane stiffness
		/// </summary>
		Shell_thin_SAP,
		/// <summary>
		/// Area with out-of-plane behaviour as shell element with thick behaviour and in-plane stiffness
		/// </summary>
		Shell_thick_SAP,
		/// <summary>
		/// Area with out-of-plane behaviour as plate element with thin behaviour and in-plane stiffness
		/// </summary>
		Plate_thin_SAP,
		/// <summary>
		/// Area with out-of-plane behaviour as plate element with thick behaviour and in-plane stiffness
		/// </summary>
		Plate_thick_SAP,
		/// <summary>
		/// Area with out-of-plane behaviour as membrane element with only in-plane stiffness
		/// </summary>
		Membrane,
	}
}
