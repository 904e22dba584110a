namespace GALVENO.StructModel.Structure
{
	/// <summary>A group of stirrups of a design member.</summary>
	public interface IRebarStirrupGroup : IRebarBaseGroup
	{
		/// <summary>The stirrups of the group.</summary>
		IRebarStirrups Stirrups { get; }
	}
}
