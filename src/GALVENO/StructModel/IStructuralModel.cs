namespace GALVENO.StructModel
{
	public interface IStructuralModel
	{

	}
}
