using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Puts the changed connected members, by id, in place of the members of the same id in the model.</summary>
	public class UpdateConnectedMembersAction : IAction
	{
		public UpdateConnectedMembersAction(IDictionary<int, IConnectedMember> targets)
		{
			Targets = targets;
		}

		public IDictionary<int, IConnectedMember> Targets { get; }
	}
}
