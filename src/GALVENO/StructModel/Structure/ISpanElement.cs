using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A part of a member lying in one span: the span and the segment of the axis in it.</summary>
	public interface ISpanElement
	{
		/// <summary>The span the element lies in.</summary>
		ISpan Span { get; }

		/// <summary>The segment of the member axis in the span.</summary>
		ISegment3D Segment { get; }
	}
}
