using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service
{
	/// <summary>
	/// The members the added connection creates: one bearing member and the members connected to it.
	/// </summary>
	public interface IAddConnectionGeometry
	{
		IAddConnectionMember BearingMember { get; }

		ICollection<IAddConnectionMember> ConnectedMembers { get; }
	}
}
