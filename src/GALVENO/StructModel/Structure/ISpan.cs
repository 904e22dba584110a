using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A span of a member: a part between two relative positions (0 at the member start, 1 at
	/// its end) with the cross-sections at its two ends.
	/// </summary>
	public interface ISpan
	{
		int Id { get; }

		/// <summary>Relative position of the span start on the member.</summary>
		double Begin { get; }

		/// <summary>Relative position of the span end on the member.</summary>
		double End { get; }

		ICrossSection CrossSectionBegin { get; }

		ICrossSection CrossSectionEnd { get; }
	}
}
