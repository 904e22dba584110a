using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>The reinforcement of a design member: its groups of bars and of stirrups.</summary>
	public interface IReinforcedDesignMember
	{
		int Id { get; set; }

		/// <summary>Id of the design member reinforced.</summary>
		int ParentId { get; }

		string Name { get; }

		/// <summary>The groups of bars, by their id.</summary>
		IDictionary<int, IRebarBaseGroup> RebarGroups { get; }

		/// <summary>The groups of stirrups, by their id.</summary>
		IDictionary<int, IRebarStirrupGroup> StirrupGroups { get; }

		/// <summary>The design member the reinforcement belongs to (the one with id ParentId).</summary>
		CI.Common.CheckMember.IDesignMember Member { get; }

		/// <summary>The reinforced sections placed on the member; its groups point back to them.</summary>
		IList<IDesignMemberReinforcedSectionBase> DesignSections { get; }

		void RemoveRebarGroup(int groupId);

		void RemoveStirrupGroup(int groupId);

		/// <summary>Takes the section out of <see cref="DesignSections"/>.</summary>
		void RemoveDesignMemberReinforcedSection(IDesignMemberReinforcedSectionBase section);

		/// <summary>A copy sharing the groups of this one.</summary>
		object CreateShallowCopy();

		/// <summary>A deep copy.</summary>
		object Clone();

		/// <summary>A copy whose groups can be changed without changing this one.</summary>
		object GetEditableClone();
	}
}
