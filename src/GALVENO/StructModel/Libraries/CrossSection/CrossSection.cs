namespace GALVENO.StructModel.Libraries.CrossSection
{
	public class CrossSection
	{

	}
}
