namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Welded box of two webs between an upper and a bottom flange that stand out beyond the webs.
	/// </summary>
	public class CrossSectionBoxFl : CrossSection
	{
		/// <summary>Width of the upper flange.</summary>
		public double UpperFlangeWidth { get; set; }

		/// <summary>Thickness of the upper flange.</summary>
		public double UpperFlangeThickness { get; set; }

		/// <summary>Width of the bottom flange.</summary>
		public double BottomFlangeWidth { get; set; }

		/// <summary>Thickness of the bottom flange.</summary>
		public double BottomFlangeThickness { get; set; }

		/// <summary>Clear height of the webs between the flanges.</summary>
		public double WebHeight { get; set; }

		/// <summary>Thickness of each web.</summary>
		public double WebThickness { get; set; }

		/// <summary>Clear distance between the webs.</summary>
		public double WebDistance { get; set; }
	}
}
