using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A reinforced section placed on a design member: the groups of bars and stirrups of the
	/// member generated from it point back to it.
	/// </summary>
	public interface IDesignMemberReinforcedSectionBase
	{
		/// <summary>The reinforced section (kept in the container of reinforced sections by its id).</summary>
		IReinforcedSection ReinforcedSectionLink { get; }
	}
}
