namespace GALVENO.StructModel.Loading
{
	public enum LoadImpulse
	{

	}
}
