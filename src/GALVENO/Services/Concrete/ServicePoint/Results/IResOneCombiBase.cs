namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>The result of one check for one combination.</summary>
	public interface IResOneCombiBase
	{
	}
}
