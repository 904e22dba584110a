using System.Collections.Generic;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Center line of a thin-walled cross-section: its segments and the links joining them.
	/// </summary>
	public interface ICssCenterLine
	{
		/// <summary>
		/// Segments of the center line.
		/// </summary>
		IList<ICssCenterLineSegment> Segments { get; }

		/// <summary>
		/// Links between the segments.
		/// </summary>
		IList<ICssCenterLineLink> Links { get; }

		/// <summary>
		/// Links between the segments as first defined, before any change of the segments.
		/// </summary>
		IList<ICssCenterLineLink> OrigLinks { get; }
	}
}
