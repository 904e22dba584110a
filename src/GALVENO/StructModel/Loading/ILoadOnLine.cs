namespace GALVENO.StructModel.Loading
{
	public interface ILoadOnLine
	{

	}
}
