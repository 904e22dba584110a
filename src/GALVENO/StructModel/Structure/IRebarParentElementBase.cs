namespace GALVENO.StructModel.Structure
{
	public interface IRebarParentElementBase
	{

	}
}
