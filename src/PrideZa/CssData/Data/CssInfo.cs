using System.Collections.Generic;
using System.Linq;
using PrideZa.CssData.Shapes;

namespace PrideZa.CssData.Data
{
	/// <summary>
	/// What a cross-section is made from: its shape, the materials of the shape's material slots,
	/// the name the user gave it and the stored section it derives from, if any.
	/// </summary>
	public class CssInfo
	{
		public CssInfo(ICssShape shape, IEnumerable<MaterialSlot> materialSlots, string userName, CssRef parentRef)
		{
			this.Shape = shape;
			this.MaterialSlots = materialSlots?.ToList() ?? new List<MaterialSlot>();
			this.UserName = userName;
			this.ParentRef = parentRef;
		}

		public ICssShape Shape { get; }

		public IReadOnlyList<MaterialSlot> MaterialSlots { get; }

		public string UserName { get; }

		public CssRef ParentRef { get; }
	}
}
