namespace GALVENO.HandlerBase
{
	/// <summary>
	/// How the horizon is shown in a grid view; no option is read yet.
	/// </summary>
	public enum HorizonVisibility
	{
	}
}
