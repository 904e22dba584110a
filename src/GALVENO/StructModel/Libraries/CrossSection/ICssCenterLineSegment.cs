using CI.Geometry2D;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// One wall (segment) of the center line of a thin-walled cross-section.
	/// </summary>
	public interface ICssCenterLineSegment
	{
		/// <summary>
		/// Center line of the wall.
		/// </summary>
		IPolyLine2D Geometry { get; set; }

		/// <summary>
		/// Part of the cross-section the wall is.
		/// </summary>
		CenterLineSegmentType SegmentType { get; set; }

		/// <summary>
		/// Thickness of the wall.
		/// </summary>
		double Thickness { get; set; }

		/// <summary>
		/// Material of the segment (null when it takes the material of the section).
		/// </summary>
		GALVENO.StructModel.Libraries.Material.IMaterial Material { get; set; }
	}
}
