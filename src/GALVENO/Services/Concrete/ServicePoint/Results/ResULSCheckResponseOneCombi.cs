namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>The ULS response of the section for one combination.</summary>
	public class ResULSCheckResponseOneCombi : ResOneCombiBase
	{
	}
}
