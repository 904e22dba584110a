namespace GALVENO.StructModel.Structure
{
	public interface IReinforcementAction
	{

	}
}
