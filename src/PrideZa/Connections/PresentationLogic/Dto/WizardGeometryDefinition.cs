using System.Collections.Generic;

namespace PrideZa.Connections.PresentationLogic.Dto
{
	/// <summary>
	/// One geometry tile of the new item wizard, as read from the wizard definitions; tiles are
	/// laid out in a grid by Row and Column and sorted by Order.
	/// </summary>
	public class WizardGeometryDefinition
	{
		public string Name { get; set; }

		public string Tooltip { get; set; }

		/// <summary>Picture path relative to the wizard folder.</summary>
		public string PicturePath { get; set; }

		public int Row { get; set; }

		public int Column { get; set; }

		public int Order { get; set; }

		/// <summary>Typology codes of the designs the tile offers.</summary>
		public List<string> FilterTypologies { get; set; }

		public bool HasConcreteBlock { get; set; }

		public bool IgnoreInclination { get; set; }

		public WizardCreateGeometry CreateGeometry { get; set; }
	}
}
