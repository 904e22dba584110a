namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// A kind of non-conformity an issue stands for.
	/// </summary>
	public interface INonConformity
	{
	}
}
