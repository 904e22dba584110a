namespace GALVENO.StructModel.Structure
{
	/// <summary>A group of reinforcement of a design member, numbered by its position.</summary>
	public interface IRebarBaseGroup
	{
		int Id { get; }

		/// <summary>Index of the position of the group in the section.</summary>
		int PositionIndex { get; set; }

		string GroupName { get; set; }

		/// <summary>False for a group left out of the design.</summary>
		bool IsActive { get; }

		/// <summary>Id of the design member the group reinforces.</summary>
		int DesignMemberId { get; }
	}
}
