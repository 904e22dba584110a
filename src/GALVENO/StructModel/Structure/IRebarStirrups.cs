using System.Collections.Generic;
using CI.Common.CheckMember;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Stirrups of a design member: one stirrup shape repeated along the member by patterns.
	/// </summary>
	public interface IRebarStirrups
	{
		int Id { get; }

		double Diameter { get; set; }

		/// <summary>True for a closed stirrup.</summary>
		bool IsClosed { get; set; }

		IMatReinforcement Material { get; set; }

		/// <summary>The shape of one stirrup.</summary>
		IRebarShape Shape { get; set; }

		/// <summary>The patterns placing the stirrups along the member.</summary>
		IList<IRebarStirrupPattern> Patterns { get; }

		/// <summary>The element the stirrups are placed on.</summary>
		IRebarParentElementBase ParentElement { get; }

		/// <summary>Places the stirrups on the member, or on the span of it given (null for the whole member).</summary>
		void SetPlacement(IDesignMember member, ISpan span);
	}
}
