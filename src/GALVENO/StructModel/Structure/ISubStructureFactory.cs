namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Factory of the items of a substructure. No code reads any member through this interface,
	/// so it names none.
	/// </summary>
	public interface ISubStructureFactory
	{
	}
}
