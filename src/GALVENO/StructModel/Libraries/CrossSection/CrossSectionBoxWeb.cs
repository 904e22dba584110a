namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Welded box of two webs with an upper flange over them and a bottom flange between them, set FlangeDistance above the web ends.
	/// </summary>
	public class CrossSectionBoxWeb : CrossSection
	{
		/// <summary>Width of the upper flange.</summary>
		public double UpperFlangeWidth { get; set; }

		/// <summary>Thickness of the upper flange.</summary>
		public double UpperFlangeThickness { get; set; }

		/// <summary>Width of the bottom flange (between the webs).</summary>
		public double BottomFlangeWidth { get; set; }

		/// <summary>Thickness of the bottom flange.</summary>
		public double BottomFlangeThickness { get; set; }

		/// <summary>Height of the webs.</summary>
		public double WebHeight { get; set; }

		/// <summary>Thickness of each web.</summary>
		public double WebThickness { get; set; }

		/// <summary>Distance of the bottom flange from the lower ends of the webs.</summary>
		public double FlangeDistance { get; set; }
	}
}
