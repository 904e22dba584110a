/*
 * Decides whether a cross-section can go through the SIA steel checks, using its section type and,
 * for some types, its material or first geometry.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;

namespace SyneLin.Service.Steel.Calculations.SIA2632003
{
	internal class SteelCheckSIAHelper
	{
		/// <summary>
		/// Returns true for every section type listed below; any other type returns false.
		/// </summary>
		public static bool CompatibleCrossSection(ICrossSection css)
		{
			switch (css.CrossSectionType)
			{
			case CrossSectionType.Plate:
			case CrossSectionType.Tendon:
				// Every component must have an SIA steel material; the first one that does not
				// returns false, and an empty component list returns true.
				foreach (ICssComponent item in css.Components.Items)
				{
					if (!(item.Material is GALVENO.StructModel.Libraries.Material.SIA.IMatSteelSIA))
					{
						return false;
					}
				}
				return true;
			case CrossSectionType.U:
				// Only the first component's geometry is tested; four shape classes are accepted.
				if (css.Components.Items[0].Geometry is CssSteelShapeIrec)
				{
					return true;
				}
				if (css.Components.Items[0].Geometry is CssSteelChannel)
				{
					return true;
				}
				if (css.Components.Items[0].Geometry is Rectangle2D)
				{
					return true;
				}
				if (css.Components.Items[0].Geometry is ShapeO)
				{
					return true;
				}
				return false;
			case CrossSectionType.Irec:
			case CrossSectionType.User:
			case CrossSectionType.IBent:
				return true;
			case CrossSectionType.Cea:
			case CrossSectionType.Cec:
			case CrossSectionType.Ceb:
			case CrossSectionType.Cef:
				return true;
			case CrossSectionType.Ucea:
			case CrossSectionType.Ucef:
			case CrossSectionType.Uceb:
			case CrossSectionType.Ucer:
				return true;
			case CrossSectionType.Ror:
				return true;
			case CrossSectionType.Ther:
				return true;
			case CrossSectionType.TI:
				return true;
			case CrossSectionType.M:
				return true;
			case CrossSectionType.PE:
				return true;
			case CrossSectionType.PaU:
				return true;
			case CrossSectionType.S:
				return true;
			case CrossSectionType.EqLL:
				return true;
			case CrossSectionType.EqLLH:
				return true;
			case CrossSectionType.WIAsym:
				return true;
			case CrossSectionType.WI:
				return true;
			case CrossSectionType.WT:
				return true;
			case CrossSectionType.RectangularHollowWelded:
				return true;
			case CrossSectionType.Rectangle:
				return true;
			default:
				return false;
			}
		}
	}
}
