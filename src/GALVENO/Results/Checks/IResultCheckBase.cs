namespace GALVENO.Results.Checks
{
	public interface IResultCheckBase
	{

	}
}
