namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Welded I-section with different upper and bottom flanges.
	/// </summary>
	public class CrossSectionWeldedIAsym : CrossSection
	{
		/// <summary>Width of the upper flange.</summary>
		public double UpperFlangeWidth { get; set; }

		/// <summary>Thickness of the upper flange.</summary>
		public double UpperFlangeThickness { get; set; }

		/// <summary>Width of the bottom flange.</summary>
		public double BottomFlangeWidth { get; set; }

		/// <summary>Thickness of the bottom flange.</summary>
		public double BottomFlangeThickness { get; set; }

		/// <summary>Clear height of the web between the flanges.</summary>
		public double WebHeight { get; set; }

		/// <summary>Thickness of the web.</summary>
		public double WebThickness { get; set; }

		/// <summary>Short names of the dimensions: b, tf upper flange; bb, tfb bottom flange; h web height; tw web thickness.</summary>
		public double b => UpperFlangeWidth;

		public double tf => UpperFlangeThickness;

		public double bb => BottomFlangeWidth;

		public double tfb => BottomFlangeThickness;

		public double h => WebHeight;

		public double tw => WebThickness;
	}
}
