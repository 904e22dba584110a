using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A part of a member lying in one span: the span and the segment of the axis in it.</summary>
	public interface ISpanElement : IElement1D
	{
		/// <summary>The span the element lies in.</summary>
		ISpan Span { get; }
	}
}
