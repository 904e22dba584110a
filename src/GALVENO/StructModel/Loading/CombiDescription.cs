namespace GALVENO.StructModel.Loading
{
	public class CombiDescription
	{

	}
}
