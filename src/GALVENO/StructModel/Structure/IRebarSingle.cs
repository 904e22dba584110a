using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A single reinforcement bar: a bar of a shape, placed on a design member (or a span of
	/// it) at a position in the section.
	/// </summary>
	public interface IRebarSingle
	{
		int Id { get; }

		/// <summary>Id of the bar as the user numbers it.</summary>
		int UserId { get; set; }

		double BarDiameter { get; set; }

		IMatReinforcement Material { get; set; }

		/// <summary>Position of the bar: x along the member, y and z in the section.</summary>
		Vector3D Position { get; set; }

		double RoundingRadius { get; set; }

		/// <summary>The shape the bar follows.</summary>
		IRebarShape Shape { get; set; }

		/// <summary>The element the bar is placed on.</summary>
		IRebarParentElementBase ParentElement { get; }

		/// <summary>Places the bar on the member, or on the span of it given (null for the whole member).</summary>
		void SetPlacement(IDesignMember member, ISpan span);
	}
}
