using CI.Common.CheckMember;

namespace SyneLin.ConnectionPresenter
{
	/// <summary>
	/// The zone of one design member at a connection point: where the point lies along the member
	/// (relative position, 0 at its start, 1 at its end) and how far the zone reaches before and
	/// after it (lengths).
	/// </summary>
	public class DesignMemberDescriptor
	{
		public DesignMemberDescriptor(IDesignMember designMember, double relativePosition, double lengthBefore, double lengthAfter)
		{
			DesignMember = designMember;
			RelativePosition = relativePosition;
			LengthBefore = lengthBefore;
			LengthAfter = lengthAfter;
		}

		public IDesignMember DesignMember { get; }

		/// <summary>Relative position of the connection point along the design member.</summary>
		public double RelativePosition { get; }

		/// <summary>Length of the zone before the connection point.</summary>
		public double LengthBefore { get; set; }

		/// <summary>Length of the zone after the connection point.</summary>
		public double LengthAfter { get; set; }
	}
}
