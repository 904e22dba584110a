namespace GALVENO.StructModel.Libraries.CrossSection
{
	public class CssFactory
	{

	}
}
