using System.Collections.Generic;
using PrideZa.CssData.Shapes;

namespace PrideZa.CssData.Data
{
	/// <summary>A general (freely drawn) steel cross-section.</summary>
	public class CssInfoGeneral : CssInfo
	{
		public CssInfoGeneral(ShapeSteelGcss shape, IEnumerable<MaterialSlot> materialSlots, string userName, CssRef parentRef)
			: base(shape, materialSlots, userName, parentRef)
		{
		}

		public new ShapeSteelGcss Shape => (ShapeSteelGcss)base.Shape;
	}
}
