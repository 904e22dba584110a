using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A span of a member: its relative begin and end on the member and the cross-sections there.
	/// </summary>
	public class Span : ISpan
	{
		public int Id { get; set; }

		public double Begin { get; set; }

		public double End { get; set; }

		public ICrossSection CrossSectionBegin { get; set; }

		public ICrossSection CrossSectionEnd { get; set; }
	}
}
