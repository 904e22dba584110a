using CI.Geometry3D;
using PrideZa.BIM.Common;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.AdvanceSteelBIMApiLinkPlugin.Utils
{
	/// <summary>
	/// Makes the joint sorter's items from host model objects.
	/// </summary>
	internal static class ModelUtilsConvertors
	{
		/// <summary>
		/// A plate item; the outline given in the plate system (ocs) is put back into model coordinates.
		/// </summary>
		public static BIM.Common.Plate GetIdeaPlateFromEasPlate(object plate, Matrix44 ocs, List<IPoint3D> outline, double thickness)
		{
			return new BIM.Common.Plate(plate, ocs, outline.Select(p => (IPoint3D)ocs.TransformToGCS(p)).ToList(), thickness);
		}

		public static FastenerGrid GetIdeaGridFromAS(object pattern, Matrix44 ocs, List<Point3D> boltPoints) => new FastenerGrid(pattern, ocs, boltPoints);

		public static BIM.Common.Weld GetIdeaWeldFromAS(object weld, Item first, Item second) => new BIM.Common.Weld(weld, first, second);
	}
}
