namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Welded doubly symmetric I-section: two equal flanges and a web (components: upper flange, lower flange, web).
	/// </summary>
	public class CrossSectionWeldedI : CrossSection
	{
		/// <summary>Width of each flange.</summary>
		public double FlangeWidth { get; set; }

		/// <summary>Thickness of each flange.</summary>
		public double FlangeThickness { get; set; }

		/// <summary>Clear height of the web between the flanges.</summary>
		public double WebHeight { get; set; }

		/// <summary>Thickness of the web.</summary>
		public double WebThickness { get; set; }

		/// <summary>Short names of the dimensions: b flange width, tf flange thickness, h web height, tw web thickness.</summary>
		public double b => FlangeWidth;

		public double tf => FlangeThickness;

		public double h => WebHeight;

		public double tw => WebThickness;
	}
}
