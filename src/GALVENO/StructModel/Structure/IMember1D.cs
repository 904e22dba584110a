using System.Collections.Generic;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A 1D member of the structural model: a line made of 1D elements.
	/// </summary>
	public interface IMember1D : CI.DataModel.IModelItem
	{
		/// <summary>
		/// Id of the member in the model.
		/// </summary>
		int Id { get; }

		/// <summary>
		/// The elements the member is made of, from its start to its end.
		/// </summary>
		IList<IElement1D> Elements1D { get; }

		/// <summary>
		/// The elements the member is made of (the same as <see cref="Elements1D"/>).
		/// </summary>
		IList<IElement1D> Elements { get; }

		/// <summary>
		/// Axis of the member.
		/// </summary>
		IPolyLine3D Geometry { get; }

		/// <summary>
		/// True when the cross-section changes along the member.
		/// </summary>
		bool IsTapered { get; }

		/// <summary>
		/// True when the member is divided into spans.
		/// </summary>
		bool HasSpans { get; }

		/// <summary>
		/// The spans of the member (when <see cref="HasSpans"/>).
		/// </summary>
		ISpanDefinition SpanDefinition { get; }

		/// <summary>
		/// Cross-section of the member.
		/// </summary>
		GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSection { get; }

		/// <summary>
		/// The segment of the axis at the given position on the member; gives the position on that
		/// segment and the index of the segment in the axis.
		/// </summary>
		ISegment3D GetPointAt(double position, out double chord, out int segmentIndex);

		/// <summary>
		/// Length of the member along its axis.
		/// </summary>
		double GetChord();

		/// <summary>
		/// The matrix taking global vectors into the local system of the member at the relative
		/// position (0 at the start, 1 at the end).
		/// </summary>
		Matrix44 GetTransformationMatrix(double relativePosition);
	}
}
