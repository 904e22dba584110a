namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Box of two channels set Distance apart, joined by two plates across their flanges.
	/// </summary>
	public class CrossSectionBox2U2PI : CrossSection
	{
		/// <summary>Thickness of the plates.</summary>
		public double PlateThickness { get; set; }

		/// <summary>Length (width) of the plates.</summary>
		public double PlateLength { get; set; }

		/// <summary>Clear distance between the channels.</summary>
		public double Distance { get; set; }
	}
}
