namespace GALVENO.StructModel.Loading
{
	public interface ICombiInput
	{

	}
}
