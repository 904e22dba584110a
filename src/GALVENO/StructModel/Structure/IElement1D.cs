using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A 1D element: one segment of a member with its cross-section.
	/// </summary>
	public interface IElement1D
	{
		/// <summary>
		/// Id of the element in the model.
		/// </summary>
		int Id { get; set; }

		/// <summary>
		/// Segment of the member axis the element lies on.
		/// </summary>
		ISegment3D Segment { get; }

		/// <summary>
		/// Cross-section at the start of the element.
		/// </summary>
		ICrossSection CrossSectionBegin { get; }
	}
}
