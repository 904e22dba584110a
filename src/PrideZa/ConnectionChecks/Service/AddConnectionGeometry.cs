using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service
{
	public class AddConnectionGeometry : IAddConnectionGeometry
	{
		public IAddConnectionMember BearingMember { get; set; }

		public ICollection<IAddConnectionMember> ConnectedMembers { get; set; }
	}
}
