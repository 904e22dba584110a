using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace CI.Common.CheckMember
{
	/// <summary>
	/// A design member: a chain of model members checked as one.
	/// </summary>
	public interface IDesignMember : IModelItem
	{
		/// <summary>The members, in order along the design member.</summary>
		IList<IModelItem> Members { get; }

		/// <summary>The items the design member is made of (its members and their parts).</summary>
		IEnumerable<IModelItem> SubItems { get; }

		IEnumerable<IModelItem> GetMembers();

		/// <summary>The elements of the design member (its 1D members), in order along it.</summary>
		IList<IModelItem> Elements { get; }

		/// <summary>The curve members of the design member, in order along it.</summary>
		IList<IModelItem> CurveMemberIds();

		/// <summary>
		/// The members before and after a relative position along the design member, with the
		/// relative position on each and the index of the segment it falls in.
		/// </summary>
		void GetRelativePosInSegment(double relativePosition, ref IMember1D memberBefore, ref double relativePositionBefore,
			ref int segmentIndexBefore, ref IMember1D memberAfter, ref double relativePositionAfter, ref int segmentIndexAfter);
	}
}
