using System.Collections.Generic;
using PrideZa.CssData.Shapes;

namespace PrideZa.CssData.Data
{
	/// <summary>A cross-section composed from a stored component section (a cut or a pair of a rolled section).</summary>
	public class CssInfoComposed : CssInfo
	{
		public CssInfoComposed(ICssShape shape, IEnumerable<MaterialSlot> materialSlots, string userName, CssRef parentRef, CssRef componentRef)
			: base(shape, materialSlots, userName, parentRef)
		{
			this.ComponentRef = componentRef;
		}

		public CssRef ComponentRef { get; }
	}
}
