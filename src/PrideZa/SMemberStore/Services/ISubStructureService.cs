using System;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMemberStore.Services
{
	/// <summary>
	/// Edits of the substructure of the member design model: each edit is made on a copy of the
	/// storage given and returns that copy with the changes logged on the way.
	/// </summary>
	public interface ISubStructureService
	{
		Tuple<ContainerStorageImmutable, ChangeLogger> UpdateRelatedMemberPoint(UpdateRelatedMemberPointParameters param, ContainerStorageImmutable currentStorage);

		Tuple<ContainerStorageImmutable, ChangeLogger> SetDesignMemberRotationX(SetDesignMemberRotationXParams param, ContainerStorageImmutable currentStorage);

		ValueTuple<ContainerStorageImmutable, ChangeLogger> DeleteDesignMembersInSubStructure(DeleteDesignMembersInSubstructureParameters del, ContainerStorageImmutable currentStorage);

		/// <summary>The reinforcement of the reinforced design member made again for the changed member.</summary>
		Tuple<ContainerStorageImmutable, ChangeLogger> Update3DReinforcement(IReinforcedDesignMember reinforcedDesignMemberBase, IMember1D member1D, ContainerStorageImmutable currentStorage, bool forceUpdate);
	}
}
