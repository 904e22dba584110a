using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace SyneLin.ConnectionPresenter
{
	/// <summary>
	/// A connection point as the scene shows it: the point and, for each design member connected
	/// in it, the zone of that member at the point.
	/// </summary>
	public class ConnectionPointVM : ElementBase
	{
		public ConnectionPointVM(IConnectionPoint connectionPoint, IEnumerable<DesignMemberDescriptor> designMembers)
		{
			ConnectionPoint = connectionPoint;
			Id = connectionPoint.Id;
			Name = connectionPoint.Name;
			DesignMembers = new List<DesignMemberDescriptor>(designMembers);
		}

		public IConnectionPoint ConnectionPoint { get; }

		/// <summary>The zones of the connected design members, one per member.</summary>
		public List<DesignMemberDescriptor> DesignMembers { get; }
	}
}
