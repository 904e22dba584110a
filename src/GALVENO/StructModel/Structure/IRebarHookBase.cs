namespace GALVENO.StructModel.Structure
{
	public interface IRebarHookBase
	{

	}
}
