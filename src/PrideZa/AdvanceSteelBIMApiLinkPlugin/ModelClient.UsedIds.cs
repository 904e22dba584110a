using System.Collections.Generic;

namespace PrideZa.AdvanceSteelBIMApiLinkPlugin
{
	public partial class ModelClient
	{
		/// <summary>
		/// Handles of the Advance Steel objects already given out to the import, shared by every
		/// client of the drawing.
		/// </summary>
		public static HashSet<string> UsedIdsSet { get; } = new HashSet<string>();
	}
}
