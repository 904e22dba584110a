namespace GALVENO.StructModel.Structure
{
	/// <summary>A group of stirrups of a design member.</summary>
	public interface IRebarStirrupGroup : IRebarBaseGroup
	{
		/// <summary>The stirrups of the group.</summary>
		IRebarStirrups Stirrups { get; }

		/// <summary>The reinforced section of the member the group was generated from.</summary>
		IDesignMemberReinforcedSectionBase DesignMemberReinforcedSection { get; }
	}
}
