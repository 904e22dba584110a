namespace GALVENO.StructModel.Loading
{
	public interface IResultClass
	{

	}
}
