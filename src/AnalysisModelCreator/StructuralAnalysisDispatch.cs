namespace AnalysisModelCreator
{
	/// <summary>Dispatch of a structural model into an analysis model.</summary>
	public class StructuralAnalysisDispatch
	{
		/// <summary>
		/// A stretch of a segment where the mesh gets extra nodes: from AbsBegin to AbsEnd, measured
		/// from the segment's start point, meshed with elements no longer than MinSize.
		/// </summary>
		public class AddPosition
		{
			public double AbsBegin { get; set; }

			public double AbsEnd { get; set; }

			public double MinSize { get; set; }
		}
	}
}
