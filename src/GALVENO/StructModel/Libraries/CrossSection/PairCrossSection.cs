using System.Linq;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Two equal rolled profiles side by side (two components), set apart by a gap.
	/// </summary>
	public class PairCrossSection : CrossSection
	{
		/// <summary>Clear distance between the two profiles.</summary>
		public double DistaceBetweenProfiles { get; set; }

		/// <summary>The shorter legs point up (angles).</summary>
		public bool ShortLegUp { get; set; }

		/// <summary>The pair is mirrored about the y axis.</summary>
		public bool MirrorY { get; set; }

		/// <summary>Material of the profiles (that of the first component).</summary>
		public GALVENO.StructModel.Libraries.Material.IMaterial Material => Components.Items.FirstOrDefault()?.Material;
	}
}
