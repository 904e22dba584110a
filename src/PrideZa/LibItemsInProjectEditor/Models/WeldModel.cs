using SyneLin.Connections.Data;

namespace PrideZa.LibItemsInProjectEditor.Models
{
	/// <summary>One weld of a shape as the editor shows it: its material, size and type.</summary>
	public class WeldModel
	{
		public int MaterialId { get; set; }

		public double Size { get; set; }

		public WeldTypeCode WeldType { get; set; }
	}
}
