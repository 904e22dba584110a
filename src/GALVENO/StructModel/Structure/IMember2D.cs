namespace GALVENO.StructModel.Structure
{
	public interface IMember2D
	{

	}
}
