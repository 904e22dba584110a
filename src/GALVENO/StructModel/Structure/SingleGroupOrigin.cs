namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Where a rebar group of a design member comes from: the reinforced section and the bar group
	/// (or stirrup) in it. Two origins are equal when both ids are, so a group generated again from
	/// the same section and bar group is found by its origin.
	/// </summary>
	public sealed class SingleGroupOrigin
	{
		public SingleGroupOrigin(int reinforcedSectionId, int groupId)
		{
			ReinforcedSectionId = reinforcedSectionId;
			GroupId = groupId;
		}

		/// <summary>Id of the reinforced section the group was generated from.</summary>
		public int ReinforcedSectionId { get; }

		/// <summary>Id of the bar group (or stirrup) in that section.</summary>
		public int GroupId { get; }

		public override bool Equals(object obj)
		{
			return obj is SingleGroupOrigin other && other.ReinforcedSectionId == ReinforcedSectionId && other.GroupId == GroupId;
		}

		public override int GetHashCode()
		{
			return (ReinforcedSectionId * 397) ^ GroupId;
		}
	}
}
