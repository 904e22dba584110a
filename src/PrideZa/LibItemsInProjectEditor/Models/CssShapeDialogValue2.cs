using PrideZa.CssShapes.Models;

namespace PrideZa.LibItemsInProjectEditor.Models
{
	/// <summary>One stored section of a shape listed in the shape selector dialog.</summary>
	public class CssShapeDialogValue2
	{
		public CssShapeDialogValue2(CssRefNamed value)
		{
			this.Value = value;
		}

		public CssRefNamed Value { get; }

		public override string ToString()
		{
			return this.Value?.Name;
		}
	}
}
