namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Welded T-section: a flange and a web.
	/// </summary>
	public class CrossSectionWeldedT : CrossSection
	{
		/// <summary>Width of the flange.</summary>
		public double FlangeWidth { get; set; }

		/// <summary>Thickness of the flange.</summary>
		public double FlangeThickness { get; set; }

		/// <summary>Height of the web below the flange.</summary>
		public double WebHeight { get; set; }

		/// <summary>Thickness of the web.</summary>
		public double WebThickness { get; set; }
	}
}
