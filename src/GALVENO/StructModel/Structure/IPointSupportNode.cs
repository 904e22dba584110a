namespace GALVENO.StructModel.Structure
{
	public interface IPointSupportNode
	{

	}
}
