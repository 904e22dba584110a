namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A prestressing tendon of the structural model; the code here only holds and passes tendons, so
	/// the interface names the kind and asks for nothing more.
	/// </summary>
	public interface ITendon
	{
	}
}
