namespace GALVENO.StructModel.Structure
{
	public interface IRebarShape
	{

	}
}
