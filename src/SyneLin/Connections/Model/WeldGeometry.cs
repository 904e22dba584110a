using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// Lines that place a weld: the weld line itself, the lines on the two welded parts, the edge it
	/// follows and the segment where a web meets the weld.
	/// </summary>
	public class WeldGeometry : IWeldGeometry
	{
		/// <summary>Center line on the first part; the same line as FirstLine.</summary>
		public IPolyLine3D CenterLine1 { get => FirstLine; set => FirstLine = value; }

		/// <summary>Center line on the second part; the same line as SecondLine.</summary>
		public IPolyLine3D CenterLine2 { get => SecondLine; set => SecondLine = value; }

		public double Thickness { get; set; }

		public IPolyLine3D BeamUpperEdge { get; set; }

		public IPolyLine3D BeamLowerEdge { get; set; }

		public IPolyLine3D WeldLine { get; set; }

		/// <summary>
		/// The weld line where it was found (e.g. the edge on the cut plane), before it was moved
		/// onto the plate as WeldLine.
		/// </summary>
		public IPolyLine3D OriginalCurve { get; set; }

		/// <summary>Polyline through the weld-line points of a weld along a profile edge.</summary>
		public IPolyLine3D Throat { get; set; }

		/// <summary>Polyline through the matching points on the profile edge of the other plate.</summary>
		public IPolyLine3D Volume { get; set; }

		/// <summary>Line of the weld on the first welded part.</summary>
		public IPolyLine3D FirstLine { get; set; }

		/// <summary>Line of the weld on the second welded part.</summary>
		public IPolyLine3D SecondLine { get; set; }

		public IPolyLine3D EdgeLine { get; set; }

		public IPolyLine3D BaseLine { get; set; }

		public IPolyLine3D OppositeLine { get; set; }

		public IPolyLine3D LineFromEdge { get; set; }

		public IPolyLine3D LineToEdge { get; set; }

		/// <summary>Line the weld is measured along; the same line as FirstLine, which the commands set.</summary>
		public IPolyLine3D Line1 { get => FirstLine; set => FirstLine = value; }

		/// <summary>The other side of the weld; the same line as SecondLine.</summary>
		public IPolyLine3D Line2 { get => SecondLine; set => SecondLine = value; }

		/// <summary>Line of the member the weld refers to.</summary>
		public IPolyLine3D ReferenceLine { get; set; }

		/// <summary>Edge of the welded plate the weld runs along, if any.</summary>
		public ISegment3D RelatedPltEdge { get; set; }

		/// <summary>Segment where a web meets the weld, if any.</summary>
		public ISegment3D EdgeSegment { get; set; }

		/// <summary>Start point of the weld, kept with the weld's geometry.</summary>
		public IPoint3D Start { get; set; }

		/// <summary>End point of the weld, kept with the weld's geometry.</summary>
		public IPoint3D End { get; set; }
	}
}
