using System.Collections.Generic;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A 1D member of the structural model: a line made of 1D elements.
	/// </summary>
	public interface IMember1D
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
	}
}
