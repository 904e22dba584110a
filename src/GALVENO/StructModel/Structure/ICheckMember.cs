namespace GALVENO.StructModel.Structure
{
	public interface ICheckMember
	{

	}
}
