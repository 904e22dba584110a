using CI.Common.CheckMember;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A rebar parent that is a design member; its object is given by GetParentObject of the base.
	/// </summary>
	public interface IRebarParentElementDesignMember : IRebarParentElementBase
	{
		/// <summary>
		/// The design member.
		/// </summary>
		IDesignMember DesignMember { get; }

		/// <summary>
		/// Number of the 1D members (items) the design member is made of.
		/// </summary>
		int GetItemCount();

		/// <summary>
		/// Length of the 1D member (item) at the index along its axis.
		/// </summary>
		double GetItemLength(int index);

		/// <summary>
		/// Length of the whole path: the lengths of all its 1D members (items) summed.
		/// </summary>
		double GetLength();

		/// <summary>
		/// The members before and after a relative position along the design member, with the
		/// relative position on each and the index of the segment it falls in.
		/// </summary>
		void GetRelativePosInSegment(double relativePosition, out IMember1D memberBefore, out double relativePositionBefore,
			out int segmentIndexBefore, out IMember1D memberAfter, out double relativePositionAfter, out int segmentIndexAfter);
	}
}
