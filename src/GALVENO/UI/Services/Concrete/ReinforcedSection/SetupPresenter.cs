namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
	/// <summary>What the reinforced-section presenters draw and how: the user's choices for one drawing.</summary>
	public class SetupPresenter
	{
		/// <summary>The stress/strain cut is drawn horizontally.</summary>
		public bool IsHorizontal { get; set; }

		/// <summary>The top part of the section is the one reported.</summary>
		public bool IsInTopQuander { get; set; }

		/// <summary>Tension is drawn with the opposite sign.</summary>
		public bool IsTensionReverse { get; set; }

		public bool ShowTendonNumbering { get; set; }

		public bool ShowLongiBarsElementNumbering { get; set; }

		public bool ShowMaxMx { get; set; }

		public bool ShowMinMx { get; set; }

		public bool ShowMaxMy { get; set; }

		public bool ShowMinMy { get; set; }

		public bool IsOutputReinforcement { get; set; }

		public bool IsOutputComponents { get; set; }

		public bool IsOutputResults { get; set; }

		public bool IsOutputLoads { get; set; }

		public bool IsOutputStrains { get; set; }

		public bool IsOutputStresses { get; set; }

		/// <summary>The plane of strain gradient is shown (the section is then turned by it).</summary>
		public bool IsPlaneStrainGradientDefVisible { get; set; }

		/// <summary>Rotation of the strain captions, in degrees.</summary>
		public double EpsPRotation { get; set; }

		/// <summary>Decimal digits the drawn values are compared and rounded to.</summary>
		public int RoundingDigits { get; set; }
	}
}
