namespace GALVENO.StructModel.Structure
{
	/// <summary>The member checked: a design member of the model.</summary>
	public interface ICheckMember
	{
		/// <summary>Id of the check member in the model.</summary>
		int Id { get; }
	}
}
