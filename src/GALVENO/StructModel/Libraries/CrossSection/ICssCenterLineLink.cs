namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A link joining two segments of a center line, each at a relative position along it.
	/// </summary>
	public interface ICssCenterLineLink
	{
		ICssCenterLineSegment StartSegment { get; }

		ICssCenterLineSegment EndSegment { get; }

		/// <summary>
		/// Relative position (0 to 1) of the link on the start segment.
		/// </summary>
		double StartRatio { get; }

		/// <summary>
		/// Relative position (0 to 1) of the link on the end segment.
		/// </summary>
		double EndRatio { get; }
	}
}
