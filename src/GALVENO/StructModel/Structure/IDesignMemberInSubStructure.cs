namespace GALVENO.StructModel.Structure
{
	public interface IDesignMemberInSubStructure
	{

	}
}
