using System.Collections.Generic;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace SyneLin.ConnectionPresenter
{
	/// <summary>
	/// A design member as the scene shows it, with the connection points along it (ordered along
	/// the member) and the zone each of them takes on the member.
	/// </summary>
	public class DesignMemberVM : ElementBase
	{
		/// <summary>
		/// A connection point on the design member: its relative position along the member and the
		/// lengths of its zone before and after it.
		/// </summary>
		public class ConnectionPointDescriptor
		{
			public ConnectionPointDescriptor(IConnectionPoint connectionPoint, double relativePosition, double lengthBefore, double lengthAfter)
			{
				ConnectionPoint = connectionPoint;
				RelativePosition = relativePosition;
				LengthBefore = lengthBefore;
				LengthAfter = lengthAfter;
			}

			public IConnectionPoint ConnectionPoint { get; }

			public double RelativePosition { get; }

			public double LengthBefore { get; }

			public double LengthAfter { get; }
		}

		public DesignMemberVM(IDesignMember designMember, IEnumerable<ConnectionPointDescriptor> connectionPoints)
		{
			DesignMember = designMember;
			Id = designMember.Id;
			Name = designMember.Name;
			ConnectionPoints = new List<ConnectionPointDescriptor>(connectionPoints);
		}

		public IDesignMember DesignMember { get; }

		/// <summary>The connection points on the member, in order along it.</summary>
		public IList<ConnectionPointDescriptor> ConnectionPoints { get; }
	}
}
