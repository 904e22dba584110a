namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Two equal rolled profiles side by side (two components), set apart by a gap.
	/// </summary>
	public class PairCrossSection : CrossSection
	{
		/// <summary>Clear distance between the two profiles.</summary>
		public double DistaceBetweenProfiles { get; set; }
	}
}
